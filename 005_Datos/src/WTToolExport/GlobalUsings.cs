// The namespaces of the shared core, in scope in every file of the tool-export program.
global using Datos.WTNT.Util;
global using Datos.WTNT.Controls;
global using Datos.WTNT.Forms;
global using Datos.TALLANOR.Util;
global using Datos.TALLANOR.Controls;
global using Datos.ZendaVia;
global using Datos.ZendaVia.Controls;
