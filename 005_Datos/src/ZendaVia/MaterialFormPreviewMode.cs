/*
 * Material form mode: selection alone, or selection plus preview.
 */
namespace Datos.ZendaVia {
  public enum MaterialFormPreviewMode {
	SelectOnly = 0,
	SelectAndPreview = 1
  }
}
