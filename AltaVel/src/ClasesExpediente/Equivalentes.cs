/*
 * Converts one consultation's food-group portions, each stored as a pipe-separated list of
 * integers, into the strings that go into XML. The thirteen group strings share one row index, so
 * the entries at position i across all of them make up row i. BuilEquivalents reverses the digits
 * of every value and writes the rows as dash-joined text. BildBasicos adds up each group over all
 * rows. Both re-parse the strings on every call, so the strings must be set before either is read.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Text;
using System.Xml.Serialization;
using Ninject;
using Fenratix.Domain;

namespace AltaVel.ClasesExpediente
{
    /// <summary>
    /// When serialized on its own the root element is "consulta"; InfoPaciente renames each item to
    /// "equivalentes".
    /// </summary>
    [Serializable]
    [XmlRoot(ElementName = "consulta")]
    public class Equivalentes
    {
        /// <summary>
        /// The thirteen group strings hold '|'-separated integers with equal counts, such as
        /// "1|0|2". They are kept out of XML and reach it only through Equivalents.
        /// </summary>
        [XmlIgnore]
        public string Frutas { get; set; }
        [XmlIgnore]
        public string Verduras { get; set; }
        [XmlIgnore]
        public string Cereales { get; set; }
        [XmlIgnore]
        public string CerealesGrasa { get; set; }
        [XmlIgnore]
        public string Leguminosas { get; set; }
        [XmlIgnore]
        public string OAMBG { get; set; }
        [XmlIgnore]
        public string OABG { get; set; }
        [XmlIgnore]
        public string OAMG { get; set; }
        [XmlIgnore]
        public string LecheDescremada { get; set; }
        [XmlIgnore]
        public string LecheSemidescremada { get; set; }
        [XmlIgnore]
        public string LecheEntera { get; set; }
        [XmlIgnore]
        public string Azucar { get; set; }
        [XmlIgnore]
        public string Grasa { get; set; }
        /// <summary>
        /// Written as the short element "s".
        /// </summary>
        [XmlElement("s")]
        public string Seccion { get; set; }

        /// <summary>
        /// Recomputed on every read. The empty setter discards the value on deserialization, so
        /// reading XML back leaves the group strings unset.
        /// </summary>
        [XmlElement("equivalentes")]
        public string Equivalents { get { return BuilEquivalents(); } set { } }

        [XmlIgnore]
        public int IDpaciente { get; set; }
        [XmlIgnore]
        public Fenratix.Domain.Paciente Paciente { get; set; }

        [XmlIgnore]
        public IList<int> FrutaRow { get; set; }
        [XmlIgnore]
        public IList<int> VerdurasRow { get; set; }
        [XmlIgnore]
        public IList<int> CerealesTubérculosRow { get; set; }
        [XmlIgnore]
        public IList<int> CerealesGrasaRow { get; set; }
        [XmlIgnore]
        public IList<int> LeguminosasRow { get; set; }
        [XmlIgnore]
        public IList<int> OAMBGRow { get; set; }
        [XmlIgnore]
        public IList<int> OABGRow { get; set; }
        [XmlIgnore]
        public IList<int> OMGRow { get; set; }
        [XmlIgnore]
        public IList<int> OAMGRow { get; set; }
        [XmlIgnore]
        public IList<int> LechedescremadaRow { get; set; }
        [XmlIgnore]
        public IList<int> LecheSemidescremadaRow { get; set; }
        [XmlIgnore]
        public IList<int> LecheEnteraRow { get; set; }
        [XmlIgnore]
        public IList<int> AzucarRow { get; set; }
        [XmlIgnore]
        public IList<int> GrasaRow { get; set; }
        [XmlIgnore]
        public DateTime FechaConsulta { get; set; }
        /// <summary>
        /// Carries FechaConsulta through XML as text, because the DateTime itself is ignored.
        /// </summary>
        [XmlElement("fecha")]
        public string fecha
        {
            // Date only, for example 2023-04-09 written as "2023-04-09"; the time of day is
            // dropped.
            get { return this.FechaConsulta.ToString("yyyy-MM-dd"); }
            // DateTime.Parse follows the current culture and throws FormatException on text it
            // cannot read.
            set { this.FechaConsulta=DateTime.Parse(value); }
        }

        /// <summary>
        /// Public read-only entry points to the two builders; each call parses all thirteen strings
        /// again.
        /// </summary>
        public string GetEquivalents => BuilEquivalents();
        public string GetBasicos => BildBasicos();
        #region BuildEquivalents()
        /// <summary>
        /// Writes one block per row with the groups in a fixed order. Example: Frutas "12|3" and
        /// every other group "0|10" give "21-0-0-...-0-|3-1-1-...-1-|".
        /// </summary>
        private string BuilEquivalents()
        {
            StringBuilder sb = new StringBuilder();
            // A null string throws on Split, and an empty or non-numeric piece makes Int32.Parse
            // throw, so every group must hold digits only.
            IList<int> col1 = (from x in Frutas.Split('|') select Int32.Parse(x)).ToList();
            IList<int> col2 = (from x in Verduras.Split('|') select Int32.Parse(x)).ToList();
            IList<int> col3 = (from x in Cereales.Split('|') select Int32.Parse(x)).ToList();
            IList<int> col4 = (from x in CerealesGrasa.Split('|') select Int32.Parse(x)).ToList();
            IList<int> col5 = (from x in Leguminosas.Split('|') select Int32.Parse(x)).ToList();
            IList<int> col6 = (from x in OAMBG.Split('|') select Int32.Parse(x)).ToList();
            IList<int> col7 = (from x in OABG.Split('|') select Int32.Parse(x)).ToList();
            IList<int> col8 = (from x in OAMG.Split('|') select Int32.Parse(x)).ToList();
            IList<int> col9 = (from x in LecheDescremada.Split('|') select Int32.Parse(x)).ToList();
            IList<int> col10 = (from x in LecheSemidescremada.Split('|') select Int32.Parse(x)).ToList();
            IList<int> col11 = (from x in LecheEntera.Split('|') select Int32.Parse(x)).ToList();
            IList<int> col12 = (from x in Azucar.Split('|') select Int32.Parse(x)).ToList();
            IList<int> col13 = (from x in Grasa.Split('|') select Int32.Parse(x)).ToList();
            // Frutas sets the row count. A shorter group list throws ArgumentOutOfRangeException,
            // and extra entries in a longer one are ignored.
            for (int i = 0; i < col1.Count; i++)
            {
                sb.Append(this.GetReverseNumber(col1[i]));
                sb.Append("-");
                sb.Append(this.GetReverseNumber(col2[i]));
                sb.Append("-");
                sb.Append(this.GetReverseNumber(col3[i]));
                sb.Append("-");
                sb.Append(this.GetReverseNumber(col4[i]));
                sb.Append("-");
                sb.Append(this.GetReverseNumber(col5[i]));
                sb.Append("-");
                sb.Append(this.GetReverseNumber(col6[i]));
                sb.Append("-");
                sb.Append(this.GetReverseNumber(col7[i]));
                sb.Append("-");
                sb.Append(this.GetReverseNumber(col8[i]));
                sb.Append("-");
                sb.Append(this.GetReverseNumber(col9[i]));
                sb.Append("-");
                sb.Append(this.GetReverseNumber(col10[i]));
                sb.Append("-");
                sb.Append(this.GetReverseNumber(col11[i]));
                sb.Append("-");
                sb.Append(this.GetReverseNumber(col12[i]));
                sb.Append("-");
                sb.Append(this.GetReverseNumber(col13[i]));
                // Every row ends with "-|", including the last, so consumers must allow for the
                // trailing separators.
                sb.Append("-");
                sb.Append("|");
            }
            return sb.ToString();
        }
        #endregion
        #region BuildBasicos()
        /// <summary>
        /// Totals each group across all rows and joins the thirteen sums with '|'. Example: Frutas
        /// "1|2" and Verduras "0|4" start the result "3|4|...". Unlike BuilEquivalents, the digits
        /// are not reversed.
        /// </summary>
        private string BildBasicos()
        {
            StringBuilder builder = new StringBuilder();
            IList<int> FrutaTemp = (from x in this.Frutas.Split('|') select Int32.Parse(x)).ToList();
            IList<int> VerdurasTemp = (from x in this.Verduras.Split('|') select Int32.Parse(x)).ToList();
            IList<int> CerealesCamote = (from x in this.Cereales.Split('|') select Int32.Parse(x)).ToList();
            IList<int> CerealconGrasa = (from x in this.CerealesGrasa.Split('|') select Int32.Parse(x)).ToList();
            IList<int> Legimbinasfrijoles = (from x in this.Leguminosas.Split('|') select Int32.Parse(x)).ToList();
            IList<int> Oam = (from x in this.OAMBG.Split('|') select Int32.Parse(x)).ToList();
            IList<int> OAbaja = (from x in this.OABG.Split('|') select Int32.Parse(x)).ToList();
            IList<int> OAmedia = (from x in this.OAMG.Split('|') select Int32.Parse(x)).ToList();
            IList<int> Leched = (from x in this.LecheDescremada.Split('|') select Int32.Parse(x)).ToList();
            IList<int> Lechesd = (from x in this.LecheSemidescremada.Split('|') select Int32.Parse(x)).ToList();
            IList<int> LecheEntera = (from x in this.LecheEntera.Split('|') select Int32.Parse(x)).ToList();
            IList<int> Azucar = (from x in this.Azucar.Split('|') select Int32.Parse(x)).ToList();
            IList<int> Grasa = (from x in this.Grasa.Split('|') select Int32.Parse(x)).ToList();
            // Sum slots follow the same order as the columns in BuilEquivalents: Frutas at 0
            // through Grasa at 12.
            int[] Sum = new int[13];
            // Same row rule as in BuilEquivalents: Frutas gives the count, and shorter lists
            // throw.
            for (int i = 0; i < FrutaTemp.Count; i++)
            {
                Sum[0] += FrutaTemp[i];
                Sum[1] += VerdurasTemp[i];
                Sum[2] += CerealesCamote[i];
                Sum[3] += CerealconGrasa[i];
                Sum[4] += Legimbinasfrijoles[i];
                Sum[5] += Oam[i];
                Sum[6] += OAbaja[i];
                Sum[7] += OAmedia[i];
                Sum[8] += Leched[i];
                Sum[9] += Lechesd[i];
                Sum[10] += LecheEntera[i];
                Sum[11] += Azucar[i];
                Sum[12] += Grasa[i];
            }
            return string.Join("|", Sum);
        }
       #endregion
        #region GetReverseNumber()
        /// <summary>
        /// Peels digits from the right with %10 and /10, then joins them in that order. Example:
        /// 120 gives digits 0, 2, 1, so the text is "021", which parses to 21. Trailing zeros are
        /// therefore lost.
        /// </summary>
        private int GetReverseNumber(int numberToReverse)
        {
            // Guards zero, because the loop below would collect no digits and int.Parse("") would
            // throw.
            if (numberToReverse == 0) return 0;
            var listDigits = new List<int>();
            while (numberToReverse != 0)
            {
                listDigits.Add(numberToReverse % 10);
                numberToReverse /= 10;
            }
            var digits = listDigits.ToArray();
            string results = "";
            foreach (int r in digits)
            {
                results += r.ToString();
            }
            // A reversed value above int.MaxValue, such as 1000000009 becoming 9000000001, makes
            // int.Parse throw OverflowException.
            return int.Parse(results);
        }
        #endregion
    }
}
