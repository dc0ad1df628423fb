using System.Collections.Generic;
using System.Linq;
using System.Collections.ObjectModel;
using System.Windows;
using Ookii.Dialogs.Wpf;
using Fenratix.Generics;
using Fenratix.Data;
using Fenratix.Domain;
using System.Windows.Controls;
using Fenratix.Data.Mappers;
using NutriChartsUserControl;
using System.Windows.Media;

namespace AltaVel
{
    /* Collection of BarModel objects that indicate the equivalents on the bar graph on the right of the diet screen
     */
    public class Barras : ObservableCollection<BarModel>
    {
        //hashtable indicating an index (clave) and the bar that is at that index (valor)
        private Dictionary<string, BarModel> hashBarras = new Dictionary<string, BarModel>();

        //dictionaries indicating text to be shown, acronym and color of the color
        public static Dictionary<string, string> siglasNombreGA = new Dictionary<string, string>()
        {
            {"FR","Fruta"},
            {"VE","Verdura"},
            {"CETU", "Cereal"},
            {"CETUG", "Cereal con grasa"},
            {"LEG", "Leguminosa"},
            {"OAMBG", "OA muy baja grasa"},
            {"OABG", "OA baja grasa"},
            {"OAMG", "OA moderada grasa"},
            {"OAAG", "OA alta grasa"},
            {"LED", "Leche descremada"},
            {"LES", "Leche semidescremada"},
            {"LEE", "Leche entera"},
            {"AZ", "Azúcar"},
            {"G", "Grasa"}
        };

        /// <summary>
        /// Must hold the same keys as siglasNombreGA; the Barras constructor looks each one up and
        /// throws for a missing key.
        /// </summary>
        public static Dictionary<string, string> siglasColorGA = new Dictionary<string, string>()
        {
            {"FR","#FFFF2F00"},
            {"VE","#FF0A8700"},
            {"CETU", "#FFE9D600"},
            {"CETUG", "#FFB8AE45"},
            {"LEG", "#FFDA7700"},
            {"OAMBG", "#FFd00000"},
            {"OABG", "#FFb00000"},
            {"OAMG", "#FF900000"},
            {"OAAG", "#FF700000"},
            {"LED", "#FFFFFFEB"},
            {"LES", "#FFFFFFD1"},
            {"LEE", "#FFFFFF9B"},
            {"AZ", "#FFAAF5FF"},
            {"G", "#FF8845B8"}
        };

        /// <summary>
        /// One bar per food group, in the order of siglasNombreGA, all starting at zero length.
        /// </summary>
        public Barras()
        {
            Thickness margenBarra = new Thickness(0, 2, 0, 2); // Spacing between two bars


            //Create bars with their respective properties and add the bars to the collection
            foreach (KeyValuePair<string, string> item in siglasNombreGA)
            {
                string key = item.Key; //FR, VE, etc..
                Color color = (Color)ColorConverter.ConvertFromString(siglasColorGA[key]); //Extract the color from the "siglasColorGA" dictionary
                BarModel barra = new BarModel(item.Value, 0, color); //Create bar same as value, 0 length at first and its color
                barra.Margin = margenBarra; //Apply spacing
                Add(barra); //Add the bars to the collection
                // Keyed by acronym so update can reach a bar directly; the bar is the same object
                // held in the collection, so changing it updates the chart.
                hashBarras.Add(item.Key, barra); //Relate to the hashtable
            }
        }

        //Given a key (clave) in the hastable "hashBarras", find its element (BarModel objects) and
        //update it's value, if it is "accumulative", then the value will be increased rather than swapped with the new value.
        public void update(string clave, double valor)
        {
            update(clave, valor, false);
        }
        /// <summary>
        /// When acumulativo is true the value is added, e.g. 2 then 1.5 gives 3.5; otherwise it is
        /// replaced. Unknown keys other than Otro throw KeyNotFoundException.
        /// </summary>
        public void update(string clave, double valor, bool acumulativo)
        {
            // Foods in the Otro group have no bar, so their equivalents are ignored instead of
            // throwing.
            if (clave == "Otro")
                return; //do nothing with the key "Otro"

            if (acumulativo)
                hashBarras[clave].Value += valor;
            else
                hashBarras[clave].Value = valor;

        }
        /// <summary>
        /// Throws for any key without a bar, including Otro.
        /// </summary>
        public double get(string clave)
        {
            return hashBarras[clave].Value;
        }

        /// <summary>
        /// Single shared instance, so every screen updates and displays the same bars.
        /// </summary>
        public static Barras barrasEquivalentes = new Barras();

    }

    /* Collection of "PieModel" objects which hold the data of the composition of the food, the indications of the body composition,
     * to represent in the pie graph on the right of the GMD/WCI screens.
     * Each "pastel" (pie graph) created with a "tipo" specifies if it is for macronutrients (meaning the composition) or for body composition.
     */
    public class Pasteles : ObservableCollection<PieModel>
    {
        /// <summary>
        /// Keys depend on the tipo given to the constructor: HdeC, Proteínas and Lípidos for
        /// macronutrients, Grasa, Osea, Residual and Muscular for body composition.
        /// </summary>
        Dictionary<string, PieModel> hashPasteles = new Dictionary<string, PieModel>(); //Hashtable indicating an index (clave) and the "slice" ,or part, of the pie graph it belongs to (valor)


        /// <summary>
        /// Shared macronutrient pie; body composition pies are created separately with their own
        /// tipo.
        /// </summary>
        public static Pasteles pastelMacronutrientes = new Pasteles("Macronutrientes"); //Graph for the  "Composición" -> "Composición" (only exists one of these graphs)

        /// <summary>
        /// Any tipo other than the two handled leaves the pie empty, and every update on it throws.
        /// </summary>
        public Pasteles(string tipo)
        {
            switch (tipo) 
            {
                case "Macronutrientes"://This section is for the composition -> Composición graph
                    {
                        //Create the "pastel" (pie graph)/slices indicating the composition
                        PieModel slice = new PieModel(0.00, new LinearGradientBrush(Colors.Green, Color.FromRgb(144, 255, 144), 0));
                        Add(slice);
                        hashPasteles.Add("HdeC", slice);

                        slice = new PieModel(0.00, new LinearGradientBrush(Colors.Red, Color.FromRgb(255, 144, 144), 0));
                        Add(slice);
                        hashPasteles.Add("Proteínas", slice);

                        slice = new PieModel(0.00, new LinearGradientBrush(Color.FromRgb(240, 240, 0), Color.FromRgb(240, 240, 144), 0));
                        Add(slice);
                        hashPasteles.Add("Lípidos", slice);
                    }
                    break;

                case "ComponentesCorporales": //This section is for the body composition
                    {
                        PieModel slice = new PieModel(0.00, new LinearGradientBrush(Color.FromRgb(240, 240, 32), Color.FromRgb(240, 240, 144), 0)); 
                        Add(slice);
                        hashPasteles.Add("Grasa", slice);

                        slice = new PieModel(0.00, new LinearGradientBrush(Color.FromRgb(201, 201, 192), Colors.Beige, 0));
                        Add(slice);
                        hashPasteles.Add("Osea", slice);

                        slice = new PieModel(0.00, new LinearGradientBrush(Color.FromRgb(224, 0, 255), Color.FromRgb(224, 9, 255), 0));
                        Add(slice);
                        hashPasteles.Add("Residual", slice);

                        slice = new PieModel(0.00, new LinearGradientBrush(Color.FromRgb(255, 160, 160), Color.FromRgb(255, 208, 208), 0));
                        Add(slice);
                        hashPasteles.Add("Muscular", slice);
                    }
                    break;
            }
        }

        /// <summary>
        /// Replaces one slice value; the key must match the tipo the pie was created with,
        /// including its accents.
        /// </summary>
        public void update(string clave,double valor)
        {
            hashPasteles[clave].Value = valor;
        }
    }
}
