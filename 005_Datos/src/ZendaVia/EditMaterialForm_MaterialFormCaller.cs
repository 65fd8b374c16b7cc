/*
 * Relays a material form's result back to the edit form that opened it.
 */
using System;

using Datos.WTNT.Util;

namespace Datos.ZendaVia
{
	public class EditMaterialForm_MaterialFormCaller : Caller
	{
		public EditMaterialForm_MaterialFormCaller(Object parentForm)
			: base(parentForm)
		{
		}

		public override void Update(Object result)
		{
			EditMaterialForm parent = (EditMaterialForm)this.Parent;

			var matNr = ((MaterialFormResult)result).MatNr;
			// Each number is applied only when present, so a result can carry either, both or
			// neither.
			if (matNr != null)
			{
				parent.refreshContent((int)matNr);
			}

			var classNr = ((MaterialFormResult)result).ClassNr;
			if (classNr != null)
			{
				parent.SetMatClassNr(classNr);
			}
		}
	}
}
