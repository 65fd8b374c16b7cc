/*
 * Trace buffer contract: reset, append formatted entries, read accumulated text.
 */
namespace Datos.ZendaVia.WTEntities
{
	public interface ITraceble
	{
		void Init();
		void Add(string trace, params object[] args);
		string Text { get; }
	}
}
