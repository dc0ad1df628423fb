/*
 * Holds six free-text values and one date for a diet record. The date can only be set through
 * FechaDieta and read back as day-month-year text through FechaDietaString, so callers never get
 * the DateTime itself.
 */
using System;

namespace Fenratix.Generics.Entities
{
    public class DietaEntities
    {
        /// <summary>
        /// All six strings start empty, so an unset getter returns "" rather than null. The setters
        /// still accept null.
        /// </summary>
        private string str1_dietas = string.Empty;
        private string str2_dietas = string.Empty;
        private string str3_dietas = string.Empty;
        private string str4_dietas = string.Empty;
        private string str5_dietas = string.Empty;
        private string str6_dietas = string.Empty;

        /// <summary>
        /// If FechaDieta is never set, this stays at DateTime.MinValue and FechaDietaString reports
        /// year 0001.
        /// </summary>
        private DateTime fechaDieta;

        /// <summary>
        /// This property is write-only; reading goes through FechaDietaString.
        /// </summary>
        public DateTime FechaDieta
        {
            set
            {
                this.fechaDieta = value;
            }
        }

        public string FechaDietaString
        {
            get
            {
                // The custom format pads the day and month to two digits with literal dashes. Day
                // 5 of month 3 gives "05-03-" followed by the four-digit year.
                return fechaDieta.ToString("dd-MM-yyyy");
            }
        }

        public string Str1_dietas
        {
            get
            {
                return str1_dietas;
            }
            set
            {
                this.str1_dietas = value;
            }
        }

        public string Str2_dietas
        {
            get
            {
                return str2_dietas;
            }
            set
            {
                this.str2_dietas = value;
            }
        }

        public string Str3_dietas
        {
            get
            {
                return str3_dietas;
            }
            set
            {
                this.str3_dietas = value;
            }
        }

        public string Str4_dietas
        {
            get
            {
                return str4_dietas;
            }
            set
            {
                this.str4_dietas = value;
            }
        }

        public string Str5_dietas
        {
            get
            {
                return str5_dietas;
            }
            set
            {
                this.str5_dietas = value;
            }
        }

        public string Str6_dietas
        {
            get
            {
                return str6_dietas;
            }
            set
            {
                this.str6_dietas = value;
            }
        }
    }
}
