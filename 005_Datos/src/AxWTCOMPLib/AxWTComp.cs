/*
 * Hosts the ActiveX control with the given CLSID through AxHost and exposes its properties and
 * methods as .NET members. AttachInterfaces casts the control to IWTComp and stores it in ocx;
 * each member then forwards to ocx, throwing InvalidActiveXStateException while ocx is null,
 * except BackColor and Enabled, which fall back to the base values. CreateSink hooks an
 * AxWTCompEventMulticaster to the control's _IWTCompEvents connection point. When the control
 * reports progress, the multicaster wraps id, pos and total in an event object and calls
 * RaiseOnprogressInfo, which invokes progressInfo subscribers with the wrapper as sender. All
 * three lifecycle overrides swallow exceptions, leaving ocx or cookie null on failure.
 */
using System;
using System.Windows.Forms;
using System.Reflection;
using System.ComponentModel;
using System.ComponentModel.Design;
using Microsoft.Win32;
using System.Drawing;
using AxHost = System.Windows.Forms.AxHost;
using System.Runtime.InteropServices;
namespace AxWTCOMPLib
{
	[DefaultEvent("progressInfo")]
	[ClsidAttribute("{4ae14d33-cf0e-11d3-88a5-c2ff83000000}")]
	[DesignTimeVisibleAttribute(true)]
	[ComVisible(true)]
	public class AxWTComp : AxHost
	{
		
		/// <summary>
		/// Null until AttachInterfaces succeeds; the null checks in the members below depend on
		/// this.
		/// </summary>
		private WTCOMPLib.IWTComp  ocx;

		private AxWTCompEventMulticaster eventMulticaster;
		/// <summary>
		/// Kept so DetachSink can disconnect the sink; stays null if CreateSink failed, and the
		/// resulting exception in DetachSink is caught there.
		/// </summary>
		private AxHost.ConnectionPointCookie cookie;
		/// <summary>
		/// Backing delegate for the progressInfo event, invoked by RaiseOnprogressInfo.
		/// </summary>
		private _IWTCompEvents_progressInfoEventHandler _IWTCompEvents_progressInfoEvent;

	    /// <summary>
	    /// The CLSID string passed to AxHost matches the ClsidAttribute and identifies the COM
	    /// control to create.
	    /// </summary>
	    public AxWTComp() : 
				base("4ae14d33-cf0e-11d3-88a5-c2ff83000000")
		{

		}

		[Bindable(BindableSupport.Yes)]
		[DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
		[Browsable(true)]
		[DispId(-501)]
		[ComAliasName("System.UInt32")]
		public override Color BackColor
		{
			get
			{
				// The control's color is read only when it is attached and PropsValid allows
				// property access; the OLE color number is converted to a Color.
				if (ocx!=null && PropsValid())
					return GetColorFromOleColor(ocx.BackColor);
				return base.BackColor;
			}
			set
			{
				// The base value is set first so it is kept even while no control is attached; the
				// control itself gets the OLE color only when present.
				base.BackColor = value;
				if (ocx!=null)
					ocx.BackColor = AxHost.GetOleColorFromColor(value);
			}
		}

		[DispId(-502)]
		[Bindable(BindableSupport.Yes)]
		[DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
		public virtual int BackStyle
		{
			get
			{
				// Unlike BackColor there is no fallback: reading or writing before the control is
				// attached throws.
				if (ocx==null)
				{
					throw new AxHost.InvalidActiveXStateException("BackStyle", AxHost.ActiveXInvokeKind.PropertyGet);
				}
				return ((int)(ocx.BackStyle));
			}
			set
			{
				if (ocx==null)
				{
					throw new AxHost.InvalidActiveXStateException("BackStyle", AxHost.ActiveXInvokeKind.PropertySet);
				}
				ocx.BackStyle = value;
			}
		}

		[DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
		[DispId(-514)]
		[Browsable(true)]
		public override bool Enabled
		{
			get
			{
				if (ocx!=null && PropsValid())
					return ocx.Enabled;
				return base.Enabled;
			}
			set
			{
				base.Enabled = value;
				if (ocx!=null)
					ocx.Enabled = value;
			}
		}

		[DispId(1)]
		[DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
		[Bindable(BindableSupport.Default)]
		public virtual object value
		{
			get
			{
				if (ocx==null)
				{
					throw new AxHost.InvalidActiveXStateException("value",AxHost.ActiveXInvokeKind.PropertyGet);
				}
				return ocx.value;
			}
			set
			{
				if (ocx==null)
				{
					throw new AxHost.InvalidActiveXStateException("value", AxHost.ActiveXInvokeKind.PropertySet);
				}
				// Inside the setter, value is the implicit parameter rather than this property, so
				// the assigned object is what reaches the control.
				ocx.value = value;
			}
		}

		[DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
		[DispId(500)]
		public virtual string URL
		{
			get
			{
				if (ocx==null)
				{
					throw new AxHost.InvalidActiveXStateException("URL", AxHost.ActiveXInvokeKind.PropertyGet);
				}
				return ocx.URL;
			}
			set
			{
				if (ocx==null)
				{
					throw new AxHost.InvalidActiveXStateException("URL", AxHost.ActiveXInvokeKind.PropertySet);
				}
				ocx.URL = value;
			}
		}

		[DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
		[DispId(501)]
		public virtual string config
		{
			get
			{
				if (ocx==null)
				{
					throw new AxHost.InvalidActiveXStateException("config", AxHost.ActiveXInvokeKind.PropertyGet);
				}
				return ocx.config;
			}
			set
			{
				if (ocx==null)
				{
					throw new AxHost.InvalidActiveXStateException("config", AxHost.ActiveXInvokeKind.PropertySet);
				}
				ocx.config = value;
			}
		}

        public event _IWTCompEvents_progressInfoEventHandler progressInfo
        {
            // Synchronized accessors lock on the instance, so concurrent subscribe and unsubscribe
            // calls cannot lose a handler from the combined delegate.
            [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.Synchronized)]
            add
            {
                this._IWTCompEvents_progressInfoEvent +=  value;
            }
            [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.Synchronized)]
            remove
            {
                this._IWTCompEvents_progressInfoEvent -=  value;
            }
		}

		public virtual void showMainWindow()
		{
			if (ocx == null)
			{
				throw new AxHost.InvalidActiveXStateException("showMainWindow", AxHost.ActiveXInvokeKind.MethodInvoke);
			}
			// Calls the interface method by reflection with Type.Missing as its single argument,
			// which COM interop treats as an omitted optional parameter.
			object[] paramsArray =  new object[]{ Type.Missing };
			Type targ =  typeof(WTCOMPLib.IWTComp);
			System.Reflection.MethodInfo methInfo =  targ.GetMethod("showMainWindow");
			methInfo.Invoke(ocx,paramsArray);
		}

		public virtual void showMainWindow(object modal)
		{
			if (ocx == null)
			{
				throw new AxHost.InvalidActiveXStateException("showMainWindow", AxHost.ActiveXInvokeKind.MethodInvoke);
			}
			ocx.showMainWindow(modal);
		}

		public virtual void putBLOB(object data)
		{
			if (ocx == null)
			{
				throw new AxHost.InvalidActiveXStateException("putBLOB", AxHost.ActiveXInvokeKind.MethodInvoke);
			}
			ocx.putBLOB(data);
		}

		public virtual void run(object data)
		{
			if (ocx == null)
			{
				throw new AxHost.InvalidActiveXStateException("run", AxHost.ActiveXInvokeKind.MethodInvoke);
			}
			ocx.run(data);
		}

		public virtual object getHandle(int typeID)
		{
			if (ocx == null)
			{
				throw new AxHost.InvalidActiveXStateException("getHandle", AxHost.ActiveXInvokeKind.MethodInvoke);
			}
			object retobj = ocx.getHandle(typeID);
			return retobj;
		}

		public virtual void exportClipboard()
		{
			if (ocx == null)
			{
				throw new AxHost.InvalidActiveXStateException("exportClipboard", AxHost.ActiveXInvokeKind.MethodInvoke);
			}
			// Same reflection call with Type.Missing as the no-argument showMainWindow, leaving
			// the tag parameter out.
			object[] paramsArray =  new object[]{ Type.Missing };
			Type targ =  typeof(WTCOMPLib.IWTComp);
			System.Reflection.MethodInfo methInfo =  targ.GetMethod("exportClipboard");
			methInfo.Invoke(ocx,paramsArray);
		}

		public virtual void exportClipboard(object tag)
		{
			if (ocx == null)
			{
				throw new AxHost.InvalidActiveXStateException("exportClipboard", AxHost.ActiveXInvokeKind.MethodInvoke);
			}
			ocx.exportClipboard(tag);
		}

		public virtual bool isDirty()
		{
			if (ocx == null)
			{
				throw new AxHost.InvalidActiveXStateException("isDirty", AxHost.ActiveXInvokeKind.MethodInvoke);
			}
			// The control's return value is cast to bool, so a result of another type throws
			// InvalidCastException.
			bool retval = ((bool)(ocx.isDirty()));
			return retval;
		}

		public virtual void markAsChanged(bool changed)
		{
			if (ocx == null)
			{
				throw new AxHost.InvalidActiveXStateException("markAsChanged", AxHost.ActiveXInvokeKind.MethodInvoke);
			}
			ocx.markAsChanged(changed);
		}

		public virtual bool isDrawing()
		{
			if (ocx == null)
			{
				throw new AxHost.InvalidActiveXStateException("isDrawing", AxHost.ActiveXInvokeKind.MethodInvoke);
			}
			bool retval = ((bool)(ocx.isDrawing()));
			return retval;
		}

		public virtual bool isPicture()
		{
			if (ocx == null)
			{
				throw new AxHost.InvalidActiveXStateException("isPicture", AxHost.ActiveXInvokeKind.MethodInvoke);
			}
			bool retval = ((bool)(ocx.isPicture()));
			return retval;
		}

		protected override void CreateSink()
		{
			try
			{
				// The multicaster receives the control's callbacks; the cookie connects it to the
				// _IWTCompEvents connection point, and on failure the control still works without
				// progress events.
				this.eventMulticaster =  new AxWTCompEventMulticaster(this);
				this.cookie =  new AxHost.ConnectionPointCookie(this.ocx,this.eventMulticaster,typeof(WTCOMPLib._IWTCompEvents));
			}
			catch (Exception)
			{
			}
		}

		protected override void DetachSink()
		{
			try
			{
				// Unsubscribes the multicaster from the control; a null or already broken cookie
				// is ignored by the catch.
				this.cookie.Disconnect();
			}
			catch (Exception)
			{
			}
		}

		protected override void AttachInterfaces()
		{
			try
			{
				// If GetOcx returns an object that is not IWTComp, the cast throws and ocx stays
				// null, so later member calls throw InvalidActiveXStateException.
				this.ocx =  ((WTCOMPLib.IWTComp )(this.GetOcx()));
			}
			catch (Exception)
			{
			}
		}

		/// <summary>
		/// Internal entry point for the multicaster; with no subscribers the event is dropped.
		/// </summary>
		internal void RaiseOnprogressInfo(object sender, _IWTCompEvents_progressInfoEvent e)
		{
			if (_IWTCompEvents_progressInfoEvent != null)
				_IWTCompEvents_progressInfoEvent(sender, e);
		}

	}

	/// <summary>
	/// Carries one progress report: id, the current position pos and the total, copied as given by
	/// the control.
	/// </summary>
	[ComVisible(true)]
	public	class	_IWTCompEvents_progressInfoEvent
	{
		public	int	id;
		public	int	pos;
		public	int	total;

		public _IWTCompEvents_progressInfoEvent(int id, int pos, int total)
		{
			this.id = id;
			this.pos = pos;
			this.total = total;
		}
	}

	/// <summary>
	/// Implements the control's event interface and passes each callback to its parent AxWTComp.
	/// </summary>
	[ClassInterface(ClassInterfaceType.None)]
	[ComVisible(true)]
	public	class	AxWTCompEventMulticaster:WTCOMPLib._IWTCompEvents
	{
		private AxWTComp	parent;

		public AxWTCompEventMulticaster(AxWTComp parent)
		{
			this.parent = parent;
		}

		public virtual void progressInfo(int id, int pos, int total)
		{
			// For example a callback (1, 40, 100) becomes an event object with id 1, pos 40 and
			// total 100, raised with the parent as sender.
			_IWTCompEvents_progressInfoEvent e = new _IWTCompEvents_progressInfoEvent(id, pos, total);
			parent.RaiseOnprogressInfo(parent, e);
		}

	}
}
