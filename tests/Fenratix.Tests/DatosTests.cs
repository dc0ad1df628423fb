/*
 * Runs the program's data jobs against a real database file: xUnit builds a new DatosTests for
 * each test, so every test gets a fresh copy of the file from BaseDeDatos and has it deleted by
 * Dispose afterwards. All writes go through the single dataContext, while each check reads through
 * a fresh context from NuevoContexto, so what is asserted is what reached the file and not an
 * object the writing session still holds. NuevoPaciente stores the patients the consultations hang
 * on, and Consulta builds the equality queries every lookup uses.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using Fenratix.Data;
using Fenratix.Domain;
using Xunit;

namespace Fenratix.Tests
{
    /// <summary>
    /// The program's data jobs through DataContextBuilder and SqlCeContext on a file made from
    /// FenratixDB2.sql; each result is read back through a second context.
    /// </summary>
    public class DatosTests : IDisposable
    {
        /// <summary>
        /// Field initializers run before the constructor body, so the database file already exists
        /// when the constructor asks it for a context.
        /// </summary>
        private readonly BaseDeDatos baseDeDatos = new BaseDeDatos();
        private readonly IDataContext dataContext;

        public DatosTests()
        {
            // The one context every write in a test goes through; reads always use another one.
            dataContext = baseDeDatos.NuevoContexto();
        }

        public void Dispose()
        {
            // Runs after each test, so no rows carry over from one test to the next.
            baseDeDatos.Dispose();
        }

        private Paciente NuevoPaciente(string nombre)
        {
            // The birth date is fixed so UnPacienteNuevoSeEncuentraPorNombre can compare it after
            // the round trip.
            var paciente = new Paciente { Nombre = nombre, FechaDeNacimiento = new DateTime(1985, 4, 12), Sexo = true };
            // Add stores the patient right away, which gives it the ID that later criteria filter
            // on (the first test asserts it is above zero).
            dataContext.Add(paciente);
            return paciente;
        }

        private static Query Consulta(params Criteria[] criterias)
        {
            var query = new Query();
            // All criteria go into one Query, and the tests expect a row to match every one of
            // them: with patient and date, only one of three stored rows is found.
            foreach (Criteria criteria in criterias)
                query.Criteria.Add(criteria);
            return query;
        }

        [Fact]
        public void UnPacienteNuevoSeEncuentraPorNombre()
        {
            Paciente paciente = NuevoPaciente("María Fernanda López");
            // A second patient shows that the name filter leaves other rows out instead of
            // returning everything.
            NuevoPaciente("Jorge Ramírez");

            Assert.True(paciente.ID > 0);
            IList<Paciente> hallados = baseDeDatos.NuevoContexto().GetByCriteria<Paciente>(Consulta(new Criteria("Nombre", "María Fernanda López", CriteriaOperator.Equal)));
            Assert.Equal(paciente.ID, Assert.Single(hallados).ID);
            // The date must come back exactly as NuevoPaciente stored it.
            Assert.Equal(new DateTime(1985, 4, 12), hallados[0].FechaDeNacimiento);
            // SQL Server Compact compares names without regard to case; the duplicate check relies on it.
            Assert.Equal(paciente.ID, Assert.Single(baseDeDatos.NuevoContexto().GetByCriteria<Paciente>(Consulta(new Criteria("Nombre", "maría FERNANDA lópez", CriteriaOperator.Equal)))).ID);
        }

        /// <summary>
        /// Stores a consultation of the patient on the date, one of another patient on the same
        /// date and one of the patient on the next day; only the first must be found.
        /// </summary>
        private void SeEncuentraPorPacienteYFecha<T>(string campoFecha, Func<Paciente, DateTime, T> crear, Func<T, int> id, Func<T, bool> comprobar)
        {
            var fecha = new DateTime(2024, 3, 5);
            // The type name in the patient's name keeps the patients of the several calls in one
            // test apart.
            Paciente paciente = NuevoPaciente("Paciente " + typeof(T).Name);
            T consulta = crear(paciente, fecha);
            dataContext.Add(consulta);
            // Same date, other patient: found only if the patient criterion were ignored.
            dataContext.Add(crear(NuevoPaciente("Otro " + typeof(T).Name), fecha));
            // Same patient, next day: found only if the date criterion were ignored or matched
            // loosely.
            dataContext.Add(crear(paciente, fecha.AddDays(1)));

            // "Paciente.ID" filters through the association to the patient, not on a column of the
            // consultation itself.
            IList<T> hallados = baseDeDatos.NuevoContexto().GetByCriteria<T>(Consulta(
                new Criteria("Paciente.ID", paciente.ID, CriteriaOperator.Equal),
                new Criteria(campoFecha, fecha, CriteriaOperator.Equal)));
            // Single fails if either decoy row was returned as well.
            T hallado = Assert.Single(hallados);
            Assert.Equal(id(consulta), id(hallado));
            // The type name is the failure message, so a failing call shows which entity broke.
            Assert.True(comprobar(hallado), typeof(T).Name);
        }

        [Fact]
        public void CadaConsultaSeEncuentraPorPacienteYFecha()
        {
            // Each call passes the date property name, a factory for a row, its Id getter and a
            // check of some stored fields, so one helper covers every consultation type.
            SeEncuentraPorPacienteYFecha("FechaConsulta", (p, f) => new Medicion { Paciente = p, FechaConsulta = f, Estatura = 165, Peso = 62.5, PerBrazoContraido = 28 }, x => x.Id, x => x.Peso == 62.5 && x.PerBrazoContraido == 28);
            SeEncuentraPorPacienteYFecha("FechaConsulta", (p, f) => new Habito { Paciente = p, FechaConsulta = f, FqFrutas = 3, Pregunta1 = true }, x => x.Id, x => x.FqFrutas == 3 && x.Pregunta1);
            // Colesterol is left null to check that an empty value stays null rather than turning
            // into zero.
            SeEncuentraPorPacienteYFecha("FechaConsulta", (p, f) => new Laboratorio { Paciente = p, FechaConsulta = f, Glucosa = 92, Colesterol = null, Cetona = 1 }, x => x.Id, x => x.Glucosa == 92 && x.Colesterol == null && x.Cetona == 1);
            SeEncuentraPorPacienteYFecha("FechaConsulta", (p, f) => new Clinica { Paciente = p, FechaConsulta = f, Diagnostico = "Sobrepeso grado I", Heces = 2 }, x => x.Id, x => x.Diagnostico == "Sobrepeso grado I" && x.Heces == 2);
            SeEncuentraPorPacienteYFecha("FechaConsulta", (p, f) => new SignoVital { Paciente = p, FechaConsulta = f, PresionSistolica = 120, PresionDiastolica = 80, TempBoca = 36.6 }, x => x.Id, x => x.PresionSistolica == 120 && x.TempBoca == 36.6);
            SeEncuentraPorPacienteYFecha("FechaConsulta", (p, f) => new Equivalente { Paciente = p, FechaConsulta = f, Frutas = 3, Cereales = 6, OAMG = 2 }, x => x.Id, x => x.Cereales == 6 && x.OAMG == 2);
            SeEncuentraPorPacienteYFecha("FechaConsulta", (p, f) => new ActividadFisica { Paciente = p, FechaConsulta = f, Peso = 62.5, Actividades = "Caminar|Nadar", DuracionActividades = 45, TipoActividad = 2 }, x => x.Id, x => x.Actividades == "Caminar|Nadar" && x.TipoActividad == 2);
            // Food 70 is one of the rows FenratixDB2.sql seeds; AlimentoDieta is looked up by Dia
            // instead of FechaConsulta.
            Alimento arroz = dataContext.GetById<Alimento>(70);
            // The check reads the food's name through the association, so the food link must
            // survive the round trip too.
            SeEncuentraPorPacienteYFecha("Dia", (p, f) => new AlimentoDieta { Paciente = p, Dia = f, Ingesta = "Desayuno", Tipo = "Dieta", Gramos = 150, Alimento = arroz }, x => x.Id, x => x.Gramos == 150 && x.Alimento.NombreEspaniol == "Arroz blanco, cocido");
        }

        [Fact]
        public void HabitoGuardaLaPregunta8()
        {
            var habito = new Habito { Paciente = NuevoPaciente("Lucía Torres"), FechaConsulta = new DateTime(2024, 5, 2), Pregunta8 = true };
            dataContext.Add(habito);

            Habito leido = baseDeDatos.NuevoContexto().GetById<Habito>(habito.Id);
            // Pregunta8 must land in its own column: the copy read back has it set, while
            // Pregunta7, never set, stays false.
            Assert.True(leido.Pregunta8);
            Assert.False(leido.Pregunta7);
        }

        [Fact]
        public void UnaConsultaCambiadaSeGuarda()
        {
            var medicion = new Medicion { Paciente = NuevoPaciente("Ana Ruiz"), FechaConsulta = new DateTime(2024, 1, 10), Peso = 80 };
            dataContext.Add(medicion);
            medicion.Peso = 78.4;
            // Save on a row Add already stored updates it; the read back must give 78.4, not the
            // 80 first written.
            dataContext.Save(medicion);

            Assert.Equal(78.4, baseDeDatos.NuevoContexto().GetById<Medicion>(medicion.Id).Peso);
        }

        [Fact]
        public void UnaConsultaBorradaYaNoSeEncuentra()
        {
            Paciente paciente = NuevoPaciente("Pedro Soto");
            var clinica = new Clinica { Paciente = paciente, FechaConsulta = new DateTime(2024, 2, 1) };
            dataContext.Add(clinica);
            // Deleted straight after being added, so nothing of the row should remain.
            dataContext.Delete(clinica);

            Assert.Empty(baseDeDatos.NuevoContexto().GetByCriteria<Clinica>(Consulta(new Criteria("Paciente.ID", paciente.ID, CriteriaOperator.Equal))));
            // Deleting a consultation must leave its patient in place.
            Assert.NotNull(baseDeDatos.NuevoContexto().GetById<Paciente>(paciente.ID));
        }

        [Fact]
        public void UnAlimentoDelUsuarioSeEncuentraPorOrigenYNombre()
        {
            var alimento = new Alimento { NombreEspaniol = "Tortilla de maíz", GrupoAlimenticio = "CETU", Origen = "Usuario", HidratosCarbono = 44.6 };
            dataContext.Add(alimento);

            // Both this Id and the count of 7 below follow from the foods FenratixDB2.sql seeds,
            // so changing the seed rows changes these expectations.
            Assert.Equal(71, alimento.Id);
            IDataContext otroContexto = baseDeDatos.NuevoContexto();
            Alimento hallado = Assert.Single(otroContexto.GetByCriteria<Alimento>(Consulta(
                new Criteria("Origen", "Usuario", CriteriaOperator.Equal),
                new Criteria("NombreEspaniol", "Tortilla de maíz", CriteriaOperator.Equal))));
            Assert.Equal(44.6, hallado.HidratosCarbono);
            // Only the added food has Origen "Usuario", so the seeded foods carry another origin.
            Assert.Single(otroContexto.GetByCriteria<Alimento>(Consulta(new Criteria("Origen", "Usuario", CriteriaOperator.Equal))));
            Assert.Equal(7, otroContexto.GetAll<Alimento>().Count);
        }

        [Fact]
        public void LasFilasDeUnaDietaDelUsuarioSeEncuentranPorNombre()
        {
            // As the new-diet job does: a seed row with food 70, then the diet's foods.
            Alimento arroz = dataContext.GetById<Alimento>(70);
            // The seed row has 0 grams and food 70, so sorting by Gramos puts it first.
            dataContext.Add(new AlimentosEnDietaUsuario { Nombre = "Dieta 1800 kcal", AlimentoInfo = arroz, Ingesta = "seed", Gramos = 0 });
            dataContext.Add(new AlimentosEnDietaUsuario { Nombre = "Dieta 1800 kcal", AlimentoInfo = dataContext.GetById<Alimento>(2), Ingesta = "Desayuno", Gramos = 120 });
            // A seed row of another diet, which the name filter must leave out.
            dataContext.Add(new AlimentosEnDietaUsuario { Nombre = "Dieta 1500 kcal", AlimentoInfo = arroz, Ingesta = "seed", Gramos = 0 });

            IList<AlimentosEnDietaUsuario> filas = baseDeDatos.NuevoContexto().GetByCriteria<AlimentosEnDietaUsuario>(Consulta(new Criteria("Nombre", "Dieta 1800 kcal", CriteriaOperator.Equal)));
            // Two rows are expected: the seed row with 0 grams (food 70), then the 120-gram row
            // with food 2.
            Assert.Equal(new[] { "Arroz blanco, cocido", "Plátano, crudo" }, filas.OrderBy(f => f.Gramos).Select(f => f.AlimentoInfo.NombreEspaniol));
            // Gramos is compared as a float, hence 120f.
            Assert.Equal(120f, filas.Max(f => f.Gramos));
        }

        [Fact]
        public void LaFotoDelPacienteSeLeeIgual()
        {
            // 200000 bytes from a fixed seed give the same large photo each run.
            var foto = new byte[200000];
            new Random(7).NextBytes(foto);
            Paciente paciente = NuevoPaciente("Sofía Castro");
            paciente.Foto = foto;
            // Save updates the patient already stored by NuevoPaciente with its photo.
            dataContext.Save(paciente);

            // Assert.Equal compares the arrays byte by byte, so any truncation or change fails.
            Assert.Equal(foto, baseDeDatos.NuevoContexto().GetById<Paciente>(paciente.ID).Foto);
        }
    }
}
