// The namespaces of the shared core, in scope in every file of this assembly.
global using Datos.WTNT.Util;
global using Datos.WTNT.Controls;
global using Datos.WTNT.Forms;
global using Datos.TALLANOR.Util;
global using Datos.TALLANOR.Controls;
