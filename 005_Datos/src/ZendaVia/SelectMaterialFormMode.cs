/*
 * Material form purpose: none, material selection, or classification selection.
 */
namespace Datos.ZendaVia {
  public enum SelectMaterialFormMode {
	None = 0,
	SelectMaterial = 1,
	SelectClassification = 2
  }
}
