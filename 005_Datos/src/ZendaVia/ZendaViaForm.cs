using Datos.WTNT.Util;

namespace Datos.ZendaVia
{
	/// <summary>
	/// First derived class from WTForm - This class provides Language helper functions valid only for WT Tech program group
	/// </summary>
	public class ZendaViaForm : WTForm
	{
		#region Fields
		protected WTLanguageHelper<MsgId> WTLangHelper; 
		#endregion // Fields

		#region Constructors
		public ZendaViaForm()
			: base()
		{
		}

		/// <summary>
		/// Loads the language texts under the "WTT" group for this form.
		/// </summary>
		public ZendaViaForm(WTDataProvider wtdp) 
			: base(wtdp, new WTLanguage(wtdp,"WTT"))
		{
		} 
		#endregion // Constructors

		#region Methods
		/// <summary>
		/// Base initialization must run first so the language object is set up before the helper
		/// wraps it.
		/// </summary>
		public override void Initialize(WTDataProvider wtDP, WTLanguage WTLang)
		{
			base.Initialize(wtDP, WTLang);
			WTLangHelper = new WTLanguageHelper<MsgId>(WTLang);
		} 
		#endregion // Methods
	}
}
