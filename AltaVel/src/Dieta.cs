/*
 * Computes the nutrient totals and calorie split for one patient on one consultation date. The
 * constructor loads that day's food entries through the IDataContext taken from App, scales each
 * food's per-100 g values by the grams eaten, and stores the three sums. Calorias, Distribucion
 * and DistribucionArray recompute from those sums on every read, at 4 kcal per gram for
 * carbohydrates and protein and 9 for fat.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using Fenratix.Data;
using Fenratix.Domain;

namespace AltaVel
{
    public class Dieta : INotifyPropertyChanged
    {
        private DateTime fechaConsulta;

        public IDataContext DataContext
        {
            set;
            get;
        }
        public DateTime FechaConsulta
        {
            set
            {
                fechaConsulta = value;
                OnPropertyChanged("FechaConsulta");
            }
            get
            {
                return fechaConsulta;
            }
        }
        double hidratosDeCarbono;
        double proteinas;
        double lipidos;
        /// <summary>
        /// Example: 50 g carbohydrates, 20 g protein and 10 g fat give 200 + 80 + 90 = 370 kcal.
        /// </summary>
        public double Calorias
        {
            get
            {
                return hidratosDeCarbono * 4 + proteinas * 4 + lipidos * 9;
            }
        }
        public string Distribucion
        {
            get
            {
                double total = hidratosDeCarbono * 4 + proteinas * 4 + lipidos * 9;
                // With no food, total is 0 and these divisions give NaN, but the check below
                // returns before the values are used.
                double porcenHdeC = 100 * (hidratosDeCarbono * 4) / total;
                double porcenProt = 100 * (proteinas * 4) / total;
                double porcenGrasa = 100 * (lipidos * 9) / total;
                if (total == 0) return "sin alimentos";

                // The format "0" rounds to whole percents, so 370 kcal split 200/80/90 shows 54%,
                // 22% and 24%.
                string format = "0";
                return "HdeC " + porcenHdeC.ToString(format) + "% | Proteínas " + porcenProt.ToString(format) + "% | Lípidos " + porcenGrasa.ToString(format) + "%";
            }
        }
        public double[] DistribucionArray
        {
            get
            {
                double total = hidratosDeCarbono * 4 + proteinas * 4 + lipidos * 9;
                double porcenHdeC = 100 * (hidratosDeCarbono * 4) / total;
                double porcenProt = 100 * (proteinas * 4) / total;
                double porcenGrasa = 100 * (lipidos * 9) / total;
                // The array is all zeros, in the same order as below: carbohydrates, protein, fat.
                if (total == 0) return new double[3];
                return new double[] { porcenHdeC, porcenProt, porcenGrasa };
            }
        }
        public Dieta(int idPaciente, DateTime fechaConsulta)
        {
            DataContext = App.Get<IDataContext>();
            FechaConsulta = fechaConsulta;
            Query query = new Query();
            query.Criteria.Add(new Criteria("Paciente.ID", idPaciente, CriteriaOperator.Equal));
            // Both criteria must match, so only that patient's entries for that exact day are
            // summed.
            query.Criteria.Add(new Criteria("Dia", fechaConsulta, CriteriaOperator.Equal));

            IList<AlimentoDieta> alimentos = DataContext.GetByCriteria<AlimentoDieta>(query);
            // The totals start at zero so that a day with no entries yields 0 kcal.
            hidratosDeCarbono = proteinas = lipidos = 0;
            foreach (AlimentoDieta alimento in alimentos)
            {
                // Food values are per 100 g: 12 g carbohydrates per 100 g with a 250 g portion
                // adds 30 g.
                hidratosDeCarbono += alimento.Alimento.HidratosCarbono * alimento.Gramos / 100;
                proteinas += alimento.Alimento.Proteinas * alimento.Gramos / 100;
                lipidos += alimento.Alimento.Lipidos * alimento.Gramos / 100;
            }
            OnPropertyChanged("Calorias");
            OnPropertyChanged("Distribucion");
            OnPropertyChanged("DistribucionArray");
        }

        public event PropertyChangedEventHandler PropertyChanged;
        private void OnPropertyChanged(string propertyName)
        {
            // The handler is copied to a local first, so an unsubscribe between the null check and
            // the call cannot leave a null delegate.
            PropertyChangedEventHandler eh = PropertyChanged;
            if (eh != null)
            {
                PropertyChangedEventArgs e = new PropertyChangedEventArgs(propertyName);
                eh(this, e);
            }
        }
    }
}
