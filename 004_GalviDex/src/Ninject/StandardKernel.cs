using System.Runtime.CompilerServices;
using System.Security.Policy;
using Ninject.Infrastructure;

namespace Ninject
{
    using System.Runtime.InteropServices;
    using Ninject.Activation;
    using Ninject.Activation.Caching;
    using Ninject.Activation.Strategies;
    using Ninject.Components;
    using Ninject.Infrastructure;
    using Ninject.Infrastructure.Introspection;
    using Ninject.Infrastructure.Language;
    using Ninject.Injection;
    using Ninject.Modules;
    using Ninject.Parameters;
    using Ninject.Planning;
    using Ninject.Planning.Bindings;
    using Ninject.Planning.Bindings.Resolvers;
    using Ninject.Planning.Strategies;
    using Ninject.Selection;
    using Ninject.Selection.Heuristics;

    /// <summary>
    /// Provides access to the Ninject component ecosystem and existing bindings. This is the central component of
    /// Ninject and is responsible for coordinating the various services that Ninject provides.
    /// </summary>
    [ComVisible(false)]
    public class StandardKernel : KernelBase
    {
        /// <summary>
        /// Initializes a new instance of the <see cref="StandardKernel"/> class.
        /// </summary>
        /// <param name="modules">The modules to load into the kernel.</param>
        public StandardKernel(params INinjectModule[] modules)
            : base(modules)
        {
        }

        /// <summary>
        /// Initializes a new instance of the <see cref="StandardKernel"/> class.
        /// </summary>
        /// <param name="settings">The configuration to use.</param>
        /// <param name="modules">The modules to load into the kernel.</param>
        public StandardKernel(INinjectSettings settings, params INinjectModule[] modules)
            : base(settings, modules)
        {
        }

        /// <summary>
        /// Gets the instance of the current kernel.
        /// </summary>
        protected override IKernel KernelInstance
        {
            // The base class works through this property, so the kernel hands out itself wherever
            // an IKernel is needed.
            get { return this; }
        }

        /// <summary>
        /// Registers the core components with the kernel.
        /// </summary>
        protected override void AddComponents()
        {
            // This reads Settings below, so Settings must already hold the value passed to the
            // constructor when this runs.
            this.Components.Add<IPlanner, Planner>();

            this.Components.Add<IPlanningStrategy, ConstructorReflectionStrategy>();
            this.Components.Add<IPlanningStrategy, PropertyReflectionStrategy>();
            this.Components.Add<IPlanningStrategy, MethodReflectionStrategy>();

            this.Components.Add<ISelector, Selector>();
            this.Components.Add<IConstructorScorer, StandardConstructorScorer>();
            this.Components.Add<IInjectionHeuristic, StandardInjectionHeuristic>();

            this.Components.Add<IPipeline, Pipeline>();

            // With the activation cache disabled, ActivationCacheStrategy is left out of the
            // activation strategies. ActivationCache itself is still registered below.
            if (!Settings.ActivationCacheDisabled)
            {
                this.Components.Add<IActivationStrategy, ActivationCacheStrategy>();
            }

            // Activation strategies are registered in this order. With the cache enabled,
            // ActivationCacheStrategy is the first one.
            this.Components.Add<IActivationStrategy, PropertyInjectionStrategy>();
            this.Components.Add<IActivationStrategy, MethodInjectionStrategy>();
            this.Components.Add<IActivationStrategy, InitializableStrategy>();
            this.Components.Add<IActivationStrategy, StartableStrategy>();
            this.Components.Add<IActivationStrategy, BindingActionStrategy>();
            this.Components.Add<IActivationStrategy, DisposableStrategy>();

            this.Components.Add<IBindingResolver, StandardBindingResolver>();
            this.Components.Add<IBindingResolver, OpenGenericBindingResolver>();

            // These are consulted only when no binding matches. DefaultValueBindingResolver covers
            // targets that have a default value, and SelfBindingResolver covers self-bindable
            // concrete types.
            this.Components.Add<IMissingBindingResolver, DefaultValueBindingResolver>();
            this.Components.Add<IMissingBindingResolver, SelfBindingResolver>();

            // Exactly one injector factory is registered, chosen by this setting.
            if (!Settings.UseReflectionBasedInjection)
            {
                this.Components.Add<IInjectorFactory, DynamicMethodInjectorFactory>();
            }
            else
            {
                this.Components.Add<IInjectorFactory, ReflectionInjectorFactory>();
            }

            this.Components.Add<ICache, Cache>();
            this.Components.Add<IActivationCache, ActivationCache>();

            this.Components.Add<ICachePruner, GarbageCollectionCachePruner>();

            this.Components.Add<IModuleLoader, ModuleLoader>();
            this.Components.Add<IModuleLoaderPlugin, CompiledModuleLoaderPlugin>();
            this.Components.Add<IAssemblyNameRetriever, AssemblyNameRetriever>();
        }
    }
}
