/*
 * Keeps the foods of one meal of a diet as an observable list and keeps the diet screen's totals
 * in step with it. Items are merged by food id, so adding a food already present raises its grams
 * by 100 instead of listing it twice. The cargar overloads read stored rows, either by patient,
 * day, meal and type or by diet name and meal, and rebuild the list through add. The persistir
 * overloads delete the stored rows that match the same keys and write one row per current item, so
 * the stored meal always ends up matching the list.
 */
using System.Collections.Generic;
using System.Linq;
using System;
using System.Collections.ObjectModel;
using System.Windows;
using Ookii.Dialogs.Wpf;
using Fenratix.Generics;
using Fenratix.Data;
using Fenratix.Domain;
using System.Windows.Controls;
using Fenratix.Data.Mappers;
using System.ComponentModel;

namespace AltaVel
{
    public class AlimentosEnDietaCollection : ObservableCollection<AlimentoEnDieta>
    {

        /// <summary>
        /// The diet screen whose sums are recomputed when an item changes; null when the
        /// parameterless constructor was used.
        /// </summary>
        private DietaGramaje instanciaDietaGramaje;

        public IDataContext DataContext 
        {
            // Resolved from App on every read; the setter ignores the value it is given.
            get { return App.Get<IDataContext>(); }
            private set { }
        }

        private void refrescarGraficas(object o, PropertyChangedEventArgs e)
        {
            // instanciaDietaGramaje is null when the parameterless constructor was used; there is
            // then no diet screen whose totals need refreshing.
            if (e.PropertyName != "Equivalentes")
                instanciaDietaGramaje?.actualizarSumatorias();

        }

        public AlimentosEnDietaCollection(DietaGramaje instanciaDietaGramaje)
        {
            this.instanciaDietaGramaje = instanciaDietaGramaje;
        }

        //Este constructor es necesario para que funcione el XAML.
        public AlimentosEnDietaCollection()
        {
        }

        /// <summary>
        /// Only items added here get the refresh handler, so items added through Add directly never
        /// update the totals. On a duplicate, the grams of the incoming item are ignored: if food 5
        /// is already listed at 150 g, adding it again leaves one entry at 250 g.
        /// </summary>
        public void add(AlimentoEnDieta alimento)
        {
            IEnumerable<AlimentoEnDieta> query = from a in Items where a.Alimento.Id == alimento.Alimento.Id select a;
            if (query.Count() == 0)
            {
                alimento.PropertyChanged += refrescarGraficas;
                this.Add(alimento);
            }
            else
            {
                query.First().Gramos = query.First().Gramos + 100.0f;
            }
        }

        /// <summary>
        /// Removes only the first item with that IDalimento; an unknown id does nothing.
        /// </summary>
        public void remove(int IDalimento)
        {
            IEnumerable<AlimentoEnDieta> query = from a in Items where a.IDalimento == IDalimento select a;
            if (query.Count() > 0)
                this.Remove(query.First());
        }

        public void persistir(int IDpaciente, string ingesta, DateTime fechaConsulta, string tipo)
        {
            // cargar strips the time as well, so rows saved here are found again by the Dia
            // criterion.
            fechaConsulta = fechaConsulta.Date; // Eliminar hora, minuto y segundo
            // Loaded once and shared by every row written below.
            Fenratix.Domain.Paciente paciente = DataContext.GetById<Fenratix.Domain.Paciente>(IDpaciente);


            Query q = new Query();
            q.Criteria.Add(new Criteria("Paciente.ID", IDpaciente));
            q.Criteria.Add(new Criteria("Dia", fechaConsulta));
            q.Criteria.Add(new Criteria("Ingesta", ingesta));
            q.Criteria.Add(new Criteria("Tipo", tipo));
            // Every stored row for this patient, day, meal and type is deleted before the current
            // items are inserted. An empty list therefore leaves the stored meal empty.
            IList<AlimentoDieta> lista = DataContext.GetByCriteria<AlimentoDieta>(q);
            foreach (AlimentoDieta a in lista)
            {
                DataContext.Delete<AlimentoDieta>(a);
            }

            foreach (AlimentoEnDieta a in this)
            {

                int id = a.Alimento.Id;
                float gramos = a.Gramos;
                AlimentoDieta alimentoDieta = new AlimentoDieta()
                {
                    Alimento = a.Alimento,
                    Paciente = paciente,
                    Ingesta = ingesta,
                    Dia = fechaConsulta,
                    Tipo = tipo,
                    Gramos = gramos
                };
                DataContext.Add<AlimentoDieta>(alimentoDieta);
            }
        }
        public void persistir(string nombre, string ingesta)
        {
            Query q = new Query();
            IList<AlimentosEnDietaUsuario> lista = new List<AlimentosEnDietaUsuario>();
            q.Criteria.Add(new Criteria("Nombre", nombre));
            q.Criteria.Add(new Criteria("Ingesta", ingesta));

            lista = DataContext.GetByCriteria<AlimentosEnDietaUsuario>(q);

            foreach (AlimentosEnDietaUsuario a in lista)
            {
                // A row that fails to delete is skipped, so the remaining rows are still removed
                // before the new ones are added.
                try
                {
                    DataContext.Delete<AlimentosEnDietaUsuario>(a);
                }
                catch (Exception)
                {
                    //podría haber hecho un clear, pero así al menos se cargan los datos que estén bien
                }
            }

            foreach (AlimentoEnDieta a in this)
            {
                // Items without a food are not saved.
                if (a.Alimento != null)
                {
                    int id = a.IDalimento;
                    float gramos = a.Gramos;
                    string nombreAlimento = a.Alimento.NombreEspaniol;

                    AlimentosEnDietaUsuario alimentoDieta = new AlimentosEnDietaUsuario()
                    {
                        Nombre = nombre,
                        AlimentoInfo = a.Alimento,
                        Ingesta = ingesta,
                        Gramos = gramos
                    };
                    DataContext.Add<AlimentosEnDietaUsuario>(alimentoDieta);
                }
            }
        }


        public void cargar(int IDpaciente, string ingesta, DateTime dia, string tipo)
        {
            dia = dia.Date; //Eliminar la hora, minuto y segundo
            Query q = new Query();
            q.Criteria.Add(new Criteria("Paciente.ID", IDpaciente));
            q.Criteria.Add(new Criteria("Dia", dia));
            q.Criteria.Add(new Criteria("Ingesta", ingesta));
            q.Criteria.Add(new Criteria("Tipo", tipo));
            IList<AlimentoDieta> lista = DataContext.GetByCriteria<AlimentoDieta>(q);


            // Stored rows are re-added through add, so two rows for the same food become one item
            // whose grams are the first row's plus 100.
            this.Clear();
            foreach (AlimentoDieta a in lista)
            {

                // Equivalente is read with .Value, so every loaded food needs an equivalent value,
                // or this throws.
                this.add(new AlimentoEnDieta(a.Alimento.Id,
                                             a.Gramos,
                                             a.Alimento.Equivalente.Value)
                                             );

            }
        }
        /// <summary>
        /// Same rebuild as the patient overload, but keyed only by diet name and meal, and matching
        /// what the second persistir writes.
        /// </summary>
        public void cargar(string nombre, string ingesta)
        {
            Query q = new Query();
            q.Criteria.Add(new Criteria("Nombre", nombre));
            q.Criteria.Add(new Criteria("Ingesta", ingesta));
            IList<AlimentosEnDietaUsuario> lista = DataContext.GetByCriteria<AlimentosEnDietaUsuario>(q);


            this.Clear();
            foreach (AlimentosEnDietaUsuario a in lista)
            {

                this.add(new AlimentoEnDieta(a.AlimentoInfo.Id,
                                             a.Gramos,
                                             a.AlimentoInfo.Equivalente.Value)
                                             );

            }
        }
    }

}
