// Stand-in for the online records service (Fenratix Online, "ws.php"), which cannot be had.
// It answers on loopback the two SOAP RPC operations of the client com/valrania/Reference.cs
// (namespace urn:server): saveDatos(user, pass, id_px, json) and listaPx(user, pass, px). It stores
// what the program exports for each account it was started with and answers with the codes that
// Fenratix.Generics.Helper.MensajesExportacion reads.
//
// Start: dotnet run --project stubs/RecordsService -- --port 8731 --account demo:demo [--account u:p ...] [--data file.json]
using System.Net;
using System.Text.Json;
using System.Text.Json.Nodes;
using System.Xml.Linq;
using RecordsService;

int puerto = 8731;
var cuentas = new Dictionary<string, string>();
string archivo = null;
for (int i = 0; i + 1 < args.Length; i += 2)
{
    switch (args[i])
    {
        case "--port": puerto = int.Parse(args[i + 1]); break;
        case "--account":
            int dosPuntos = args[i + 1].IndexOf(':');
            cuentas[args[i + 1].Substring(0, dosPuntos)] = args[i + 1].Substring(dosPuntos + 1);
            break;
        case "--data": archivo = args[i + 1]; break;
    }
}
if (cuentas.Count == 0)
    Console.Error.WriteLine("Sin cuentas (--account usuario:contraseña): todo login responderá -11.");

var servicio = new Servicio(cuentas, archivo);
var builder = WebApplication.CreateBuilder();
builder.Logging.SetMinimumLevel(LogLevel.Warning);
builder.WebHost.ConfigureKestrel(o => o.ListenLocalhost(puerto));
var app = builder.Build();
app.MapPost("/ws.php", async (HttpRequest request) =>
{
    XNamespace soap = "http://schemas.xmlsoap.org/soap/envelope/";
    XNamespace xsi = "http://www.w3.org/2001/XMLSchema-instance";
    XNamespace xsd = "http://www.w3.org/2001/XMLSchema";
    XNamespace tns = "urn:server";
    var cuerpo = XDocument.Parse(await new StreamReader(request.Body).ReadToEndAsync())
        .Root.Elements().First(e => e.Name.LocalName == "Body");
    var operacion = cuerpo.Elements().First();
    string Parametro(string nombre) => (string)operacion.Elements().FirstOrDefault(e => e.Name.LocalName == nombre) ?? string.Empty;

    string respuesta;
    switch (operacion.Name.LocalName)
    {
        case "saveDatos":
            respuesta = servicio.SaveDatos(Parametro("user"), Parametro("pass"), Parametro("id_px"), Parametro("json"));
            break;
        case "listaPx":
            respuesta = servicio.ListaPx(Parametro("user"), Parametro("pass"), Parametro("px"));
            break;
        default:
            return Results.Text(new XElement(soap + "Envelope", new XAttribute(XNamespace.Xmlns + "SOAP-ENV", soap),
                new XElement(soap + "Body", new XElement(soap + "Fault",
                    new XElement("faultcode", "SOAP-ENV:Client"),
                    new XElement("faultstring", "Operación desconocida: " + operacion.Name.LocalName)))).ToString(),
                "text/xml; charset=utf-8", null, 500);
    }
    Console.WriteLine(operacion.Name.LocalName + " (" + Parametro("user") + ") -> " + (respuesta.Length > 80 ? respuesta.Substring(0, 80) + "…" : respuesta));

    var sobre = new XElement(soap + "Envelope",
        new XAttribute(XNamespace.Xmlns + "SOAP-ENV", soap),
        new XAttribute(XNamespace.Xmlns + "xsi", xsi),
        new XAttribute(XNamespace.Xmlns + "xsd", xsd),
        new XAttribute(XNamespace.Xmlns + "ns1", tns),
        new XElement(soap + "Body",
            new XAttribute(soap + "encodingStyle", "http://schemas.xmlsoap.org/soap/encoding/"),
            new XElement(tns + (operacion.Name.LocalName + "Response"),
                new XElement("return", new XAttribute(xsi + "type", "xsd:string"), respuesta))));
    return Results.Text("<?xml version=\"1.0\" encoding=\"utf-8\"?>" + sobre.ToString(SaveOptions.DisableFormatting), "text/xml; charset=utf-8");
});
Console.WriteLine("Servicio de expedientes (stand-in) en http://localhost:" + puerto + "/ws.php");
app.Run();

namespace RecordsService
{
    /// <summary>
    /// Lo que una cuenta tiene guardado: pacientes con sus consultas, y plantillas de dieta.
    /// </summary>
    public class Cuenta
    {
        public int Siguiente { get; set; } = 1;
        public List<PacienteGuardado> Pacientes { get; set; } = new List<PacienteGuardado>();
        public List<DietaGuardada> Dietas { get; set; } = new List<DietaGuardada>();
    }

    public class PacienteGuardado
    {
        public int Id { get; set; }
        public string Nombre { get; set; }
        public JsonNode Datos { get; set; }
        public List<ConsultaGuardada> Consultas { get; set; } = new List<ConsultaGuardada>();
    }

    public class ConsultaGuardada
    {
        public int Id { get; set; }
        public string Seccion { get; set; }
        public string Fecha { get; set; }
        public JsonNode Datos { get; set; }
    }

    public class DietaGuardada
    {
        public int Id { get; set; }
        public string Nombre { get; set; }
        public JsonNode Datos { get; set; }
    }

    /// <summary>
    /// Hace el trabajo de las dos operaciones. Los códigos de respuesta son los de MensajesExportacion:
    /// 2 paciente creado, -10 paciente ya existe, -11 login, -13 error, 3 dieta (plantilla) creada,
    /// 4..12 consulta creada según su sección, -14 dieta con nombre repetido, -15 dieta sin nombre,
    /// -16 consulta/fecha repetida, -17 consulta sin fecha.
    /// </summary>
    public class Servicio
    {
        /// <summary>
        /// Sección de una consulta (como la escribe el programa) y el código con que se responde.
        /// </summary>
        private static readonly Dictionary<string, int> codigos = new Dictionary<string, int>
        {
            ["mediciones"] = 4, ["dietas"] = 5, ["equivalentes"] = 6, ["rec24"] = 7, ["habitos"] = 8,
            ["clinica"] = 9, ["lab"] = 10, ["vitales"] = 11, ["deporte"] = 12
        };

        private readonly Dictionary<string, string> cuentas;
        private readonly string archivo;
        private readonly Dictionary<string, Cuenta> datos = new Dictionary<string, Cuenta>();

        public Servicio(Dictionary<string, string> cuentas, string archivo)
        {
            this.cuentas = cuentas;
            this.archivo = archivo;
            if (archivo != null && File.Exists(archivo))
                datos = JsonSerializer.Deserialize<Dictionary<string, Cuenta>>(File.ReadAllText(archivo));
        }

        private Cuenta Login(string user, string pass)
        {
            if (!cuentas.TryGetValue(user, out string guardada) || guardada != pass)
                return null;
            if (!datos.ContainsKey(user))
                datos[user] = new Cuenta();
            return datos[user];
        }

        /// <summary>
        /// Lista JSON (id_paciente, nombre) de los pacientes de la cuenta cuyo nombre contiene px.
        /// El programa manda px codificado en HTML.
        /// </summary>
        public string ListaPx(string user, string pass, string px)
        {
            lock (datos)
            {
                Cuenta cuenta = Login(user, pass);
                if (cuenta == null)
                    return "-11";
                string nombre = WebUtility.HtmlDecode(px).Trim();
                return JsonSerializer.Serialize(cuenta.Pacientes
                    .Where(p => p.Nombre.Contains(nombre, StringComparison.OrdinalIgnoreCase))
                    .Select(p => new { id_paciente = p.Id.ToString(), nombre = p.Nombre }));
            }
        }

        /// <summary>
        /// Guarda lo exportado: datos generales ({paciente}), expediente completo ({alta, data}),
        /// plantilla de dieta (lleva "nombre") o una consulta del paciente id_px.
        /// </summary>
        public string SaveDatos(string user, string pass, string idPx, string json)
        {
            lock (datos)
            {
                Cuenta cuenta = Login(user, pass);
                if (cuenta == null)
                    return "-11";
                JsonObject raiz;
                try { raiz = JsonNode.Parse(json).AsObject(); }
                catch (Exception) { return "-13"; }

                string respuesta;
                if (raiz["paciente"] is JsonObject paciente)
                {
                    respuesta = AltaPaciente(cuenta, (string)paciente["nombre"], paciente, out _);
                }
                else if (raiz["alta"] is JsonObject alta)
                {
                    respuesta = AltaPaciente(cuenta, (string)alta["identicomplet"], alta, out PacienteGuardado nuevo);
                    if (nuevo != null)
                        foreach (JsonNode consulta in raiz["data"]?.AsArray() ?? new JsonArray())
                            respuesta += "|" + Seccion(consulta) + "=" + GuardarConsulta(cuenta, nuevo, consulta);
                }
                else if (Buscar(raiz, (clave, valor) => clave.Equals("nombre", StringComparison.OrdinalIgnoreCase)) is JsonNode nombreNodo)
                {
                    string nombre = EsTexto(nombreNodo) ? ((string)nombreNodo).Trim() : string.Empty;
                    if (nombre.Length == 0)
                        respuesta = "-15";
                    else if (cuenta.Dietas.Any(d => d.Nombre.Equals(nombre, StringComparison.OrdinalIgnoreCase)))
                        respuesta = "-14";
                    else
                    {
                        cuenta.Dietas.Add(new DietaGuardada { Id = cuenta.Siguiente++, Nombre = nombre, Datos = raiz });
                        respuesta = "3";
                    }
                }
                else
                {
                    PacienteGuardado px = cuenta.Pacientes.FirstOrDefault(p => p.Id.ToString() == idPx.Trim());
                    if (px == null || Seccion(raiz) == 0)
                        return "-13";
                    int resultado = GuardarConsulta(cuenta, px, raiz);
                    respuesta = (resultado > 0 ? Seccion(raiz) : resultado).ToString();
                }
                if (archivo != null)
                    File.WriteAllText(archivo, JsonSerializer.Serialize(datos));
                return respuesta;
            }
        }

        /// <summary>
        /// Crea el paciente si la cuenta no tiene uno con ese nombre: "2", o "-10" si ya existe.
        /// </summary>
        private static string AltaPaciente(Cuenta cuenta, string nombre, JsonObject datosPaciente, out PacienteGuardado nuevo)
        {
            nombre = (nombre ?? string.Empty).Trim();
            nuevo = null;
            if (cuenta.Pacientes.Any(p => p.Nombre.Equals(nombre, StringComparison.OrdinalIgnoreCase)))
                return "-10";
            nuevo = new PacienteGuardado { Id = cuenta.Siguiente++, Nombre = nombre, Datos = datosPaciente.DeepClone() };
            cuenta.Pacientes.Add(nuevo);
            return "2";
        }

        /// <summary>
        /// Guarda una consulta en el paciente: su id nuevo, -16 si ya hay una de esa sección en esa
        /// fecha, -17 si no trae fecha, -13 si no se reconoce la sección.
        /// </summary>
        private static int GuardarConsulta(Cuenta cuenta, PacienteGuardado px, JsonNode consulta)
        {
            int seccion = Seccion(consulta);
            JsonNode fechaNodo = Buscar(consulta, (clave, valor) => EsTexto(valor)
                && DateTime.TryParseExact((string)valor, "yyyy-MM-dd", null, System.Globalization.DateTimeStyles.None, out _));
            if (seccion == 0)
                return -13;
            if (fechaNodo == null)
                return -17;
            string nombreSeccion = codigos.First(c => c.Value == seccion).Key;
            if (px.Consultas.Any(c => c.Seccion == nombreSeccion && c.Fecha == (string)fechaNodo))
                return -16;
            var guardada = new ConsultaGuardada { Id = cuenta.Siguiente++, Seccion = nombreSeccion, Fecha = (string)fechaNodo, Datos = consulta.DeepClone() };
            px.Consultas.Add(guardada);
            return guardada.Id;
        }

        /// <summary>
        /// Código de la sección de una consulta: el primer texto del JSON que nombra una sección
        /// ("consulta":"mediciones", "seccion":"lab", la tupla de equivalentes...), o 0.
        /// </summary>
        private static int Seccion(JsonNode consulta)
        {
            JsonNode nodo = Buscar(consulta, (clave, valor) => EsTexto(valor) && codigos.ContainsKey((string)valor));
            return nodo == null ? 0 : codigos[(string)nodo];
        }

        private static bool EsTexto(JsonNode valor) => valor is JsonValue texto && texto.GetValueKind() == JsonValueKind.String;

        /// <summary>
        /// Primer valor (recorrido en profundidad, en orden) que cumple la condición sobre su clave y su valor.
        /// </summary>
        private static JsonNode Buscar(JsonNode nodo, Func<string, JsonNode, bool> condicion)
        {
            if (nodo is JsonObject objeto)
            {
                foreach (var par in objeto)
                {
                    if (condicion(par.Key, par.Value))
                        return par.Value ?? JsonValue.Create(string.Empty);
                    JsonNode hallado = Buscar(par.Value, condicion);
                    if (hallado != null)
                        return hallado;
                }
            }
            else if (nodo is JsonArray arreglo)
            {
                foreach (JsonNode elemento in arreglo)
                {
                    JsonNode hallado = Buscar(elemento, condicion);
                    if (hallado != null)
                        return hallado;
                }
            }
            return null;
        }
    }
}
