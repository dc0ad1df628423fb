/*
 * A food entry in a user's diet with name, intake and grams. It carries both AlimentoId and an
 * Alimento reference, and nothing here keeps the two consistent.
 */
namespace Fenratix.Domain
{
    public class AlimentosEnDietaUsuario
    {
        public virtual int Id { get; set; }
        public virtual string Nombre { get; set; }
        public virtual string Ingesta { get; set; }
        public virtual float Gramos { get; set; }
        public virtual int AlimentoId { get; set; }
        public virtual Alimento AlimentoInfo { get; set; }
    }
}
