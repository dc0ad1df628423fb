/*
 * Decodes a domain Equivalente row, where each food group is one integer packing six 4-bit counts
 * (one per intake of the day), into the Equivalentes object used by the interface.
 * MappEquivalencias calls GetIngestasValues once per group. That method peels the six counts off
 * with bitSubstract and joins them into a pipe-separated string in reversed order. As a side
 * effect it stores a per-group summary row that GetListValues computes from the three multiplier
 * tables. All results go into the single Equivalentes instance the mapper holds, so every call
 * fills and returns that same object.
 */
namespace AltaVel.Infrastructure
{
    using System;
    using System.Collections.Generic;
    using System.Linq;
    using System.Text;

    using Fenratix.Domain;

    using AltaVel.ClasesExpediente;

    /// <summary>
    /// Clase para el mapeo de las entidades de dominio a las requeridas por la interfaz
    /// </summary>
    public class MapperClass
    {
        /// <summary>
        /// Only the number of entries is used: six entries mean six 4-bit fields are read from each
        /// packed integer; the names themselves are never read.
        /// </summary>
        private IList<string> ingestas { get; set; }

        /// <summary>
        /// The three multiplier lists are indexed by the position chosen in GetIngestasValues (0
        /// for Frutas through 12 for Grasa), so each must keep 13 entries in that order.
        /// </summary>
        private IList<int> multiplicadoresHdeC { get; set; }

        private IList<int> multiplicadoresProteinas { get; set; }

        private IList<int> multiplicadoresLipidos { get; set; }

        /// <summary>
        /// Shared output object: every mapping call overwrites its properties and returns this same
        /// instance, so a result kept from an earlier call changes on the next one.
        /// </summary>
        private Equivalentes equivalentes { get; set; }

        public MapperClass()
        {
            this.equivalentes = new Equivalentes();

            this.ingestas = new List<string>()
                                {
                                    "AlDespestar",
                                    "Desayuno",
                                    "MedioDia",
                                    "Comida",
                                    "MediaTarde",
                                    "Cena"
                                };

            this.multiplicadoresHdeC = new List<int>()
                                     {
                                         15, 4, 15, 15, 20, 0, 0, 0, 12, 12, 12, 10, 0                                         
                                     };
            this.multiplicadoresProteinas = new List<int>()
                           {
                               0, 2, 2, 2, 8, 7, 7, 7, 9, 9, 9, 0, 0
                           };
            this.multiplicadoresLipidos = new List<int>()
                                         {
                                             0, 0, 0, 5, 1, 1, 2, 4, 1, 3, 8, 0, 5
                                         };
        }

        /// <summary>
        /// Mapea la entidad "Equivalente" del dominio a la entidad "Equivalentes" para la interfaz.
        /// </summary>
        /// <param name="equivalentesRow">Fila equivalente.</param>
        /// <returns>Equivalente mappeado.</returns>
        public Equivalentes MappEquivalencias(Equivalente equivalentesRow)
        {
            this.equivalentes.Paciente = equivalentesRow.Paciente;
            this.equivalentes.FechaConsulta = equivalentesRow.FechaConsulta;

            // Each call also sets the matching summary row as a side effect; the type string must
            // equal a switch case in GetIngestasValues or no row is set for that group.
            this.equivalentes.Frutas = this.GetIngestasValues(equivalentesRow.Frutas, "Frutas");          

            this.equivalentes.Verduras = this.GetIngestasValues(equivalentesRow.Verduras, "Verduras");

            this.equivalentes.Cereales = this.GetIngestasValues(equivalentesRow.Cereales, "Cereales");

            this.equivalentes.CerealesGrasa = this.GetIngestasValues(equivalentesRow.CerealesGrasa, "CerealesGrasa");

            this.equivalentes.Leguminosas = this.GetIngestasValues(equivalentesRow.Leguminosas, "Leguminosas");

            this.equivalentes.OAMBG = this.GetIngestasValues(equivalentesRow.OAMBG, "OAMBG");
           
            this.equivalentes.OABG = this.GetIngestasValues(equivalentesRow.OABG, "OABG");

            this.equivalentes.Grasa = this.GetIngestasValues(equivalentesRow.Grasa, "Grasa");

            this.equivalentes.LecheDescremada = this.GetIngestasValues(equivalentesRow.LecheDescremada, "LecheDescremada");

            this.equivalentes.LecheEntera = this.GetIngestasValues(equivalentesRow.LecheEntera, "LecheEntera");

            this.equivalentes.LecheSemidescremada = this.GetIngestasValues(equivalentesRow.LecheSemidescremada, "LecheSemidescremada");

            this.equivalentes.OAMG = this.GetIngestasValues(equivalentesRow.OAMG, "OAMG");

            this.equivalentes.Azucar = this.GetIngestasValues(equivalentesRow.Azucar, "Azucar");

            return this.equivalentes;
        }

        public int ConvertStringToInt(string value)
        {
            var result = 0;
            // TryParse leaves result at 0 when the text is null, empty or not an integer, so input
            // such as "12a" maps to 0 instead of throwing.
            int.TryParse(value, out result);
            return result;
        }

        /// <summary>
        /// Reads the low 24 bits of bytes as six 4-bit counts, lowest nibble first; higher bits are
        /// never read. For example, 0x21 yields counts 1,2,0,0,0,0, a sum of 3, and the string
        /// 0|0|0|0|2|1 after reversing.
        /// </summary>
        private string GetIngestasValues(int bytes, string type)
        {
            StringBuilder stringBuilder = new StringBuilder();
            var indexOfIngestas = 0;
            var listSum = new List<int>();

            foreach (var ingesta in this.ingestas)
            {
                indexOfIngestas++;

                // The first field is written without a leading separator and every later one is
                // preceded by a pipe, so six fields give five pipes.
                if (indexOfIngestas == 1)
                {
                    // bytes is passed by ref, so each call consumes the nibble it returns and
                    // shifts the next one into the low bits.
                    var leftValue = this.bitSubstract(ref bytes, 4);
                    listSum.Add(leftValue);

                    stringBuilder.Append(leftValue.ToString());
                }
                else
                {
                    stringBuilder.Append("|");                  
                    var middleValue = this.bitSubstract(ref bytes, 4);
                    listSum.Add(middleValue);                

                    stringBuilder.Append(middleValue.ToString());
                }
            }

            // The index passed to GetListValues selects the column of the multiplier tables; e.g.
            // Frutas with a sum of 3 uses index 0 (15, 0, 0) and stores 3, 45, 0, 0, 180.
            switch (type)
            {
                case "Frutas":
                    this.equivalentes.FrutaRow = this.GetListValues(0, listSum.Sum());
                    break;
                case "Verduras":
                    this.equivalentes.VerdurasRow = this.GetListValues(1, listSum.Sum());
                    break;
                case "Cereales":
                    this.equivalentes.CerealesTubérculosRow = this.GetListValues(2, listSum.Sum());
                    break;
                case "CerealesGrasa":
                    this.equivalentes.CerealesGrasaRow = this.GetListValues(3, listSum.Sum());
                    break;
                case "Leguminosas":
                    this.equivalentes.LeguminosasRow = this.GetListValues(4, listSum.Sum());
                    break;
                case "OAMBG":
                    this.equivalentes.OAMBGRow = this.GetListValues(5, listSum.Sum());
                    break;
                case "OABG":
                    this.equivalentes.OABGRow = this.GetListValues(6, listSum.Sum());
                    break;
                case "OAMG":
                    this.equivalentes.OMGRow = this.GetListValues(7, listSum.Sum());
                    break;
                case "LecheDescremada":
                    this.equivalentes.LechedescremadaRow = this.GetListValues(8, listSum.Sum());
                    break;
                case "LecheSemidescremada":
                    this.equivalentes.LecheSemidescremadaRow = this.GetListValues(9, listSum.Sum());
                    break;
                case "LecheEntera":
                    this.equivalentes.LecheEnteraRow = this.GetListValues(10, listSum.Sum());
                    break;
                case "Azucar":
                    this.equivalentes.AzucarRow = this.GetListValues(11, listSum.Sum());
                    break;
                case "Grasa":
                    this.equivalentes.GrasaRow = this.GetListValues(12, listSum.Sum());
                    break;
                // An unknown type still returns the decoded string but leaves every row unchanged.
                default:
                    break;
            }

            // The fields are reversed, so a count of 12 stays 12.
            return this.Reverse(stringBuilder.ToString());
        }

        private void bitAdd(ref int original, int nuevo, int bits)
        {
            // original en binario  00000010
            // agregamos 4 bits
            original = original << bits; // original = 00100000
            original = original + nuevo;
        }

        private int bitSubstract(ref int original, int bits)
        {
            // Returns the lowest bits of original and leaves original shifted right by the same
            // amount; with bits = 4 the result is always 0 to 15.
            int retorno = (1 << bits) - 1;  // 1 << 4 = 00010000 menos 1 = 00001111, este valor retornado reperesenta la mascara que crakeara el numero original
            int num = original;             // num = 00010011   nuumero original a converitr en binario
            original = original >> bits;    // original = 00000001
            return retorno & num;           // retornamos 00001111 & 00010011 = 00000011
        }

        /// <summary>
        /// Produces count, count×HdeC, count×lipids, count×proteins, then 4×HdeC part + 9×lipid
        /// part + 4×protein part; lipids come before proteins here. For example, Leguminosas (index
        /// 4) with a count of 2 gives 2, 40, 2, 16, 242.
        /// </summary>
        private IList<int> GetListValues(int index, int sumValues)
        {
            return new List<int>()
                       {
                           sumValues,
                            (sumValues * this.multiplicadoresHdeC[index]),
                             (sumValues * this.multiplicadoresLipidos[index]),
                              (sumValues * this.multiplicadoresProteinas[index]),
                              ((4 * (sumValues * this.multiplicadoresHdeC[index])) + (9 * (sumValues * this.multiplicadoresLipidos[index])) + (4 * (sumValues * this.multiplicadoresProteinas[index])))
                       };
         }

        /// <summary>
        /// Reverses the order of the pipe-separated fields, not the characters, so the last intake
        /// comes first in the returned text.
        /// </summary>
        private string Reverse(string s)
        {
            string[] campos = s.Split('|');
            Array.Reverse(campos);
            return string.Join("|", campos);
        }
    }
}
