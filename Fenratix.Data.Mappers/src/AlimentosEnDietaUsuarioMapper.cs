/*
 * Maps AlimentosEnDietaUsuario onto its table; Ingesta, Gramos and the IDalimento reference to the
 * food are declared not nullable, unlike the fields in the sibling mappers.
 */
using System;
using Fenratix.Domain;
using FluentNHibernate.Mapping;

namespace Fenratix.Data.Mappers
{
	public class AlimentosEnDietaUsuarioMapper : ClassMap<AlimentosEnDietaUsuario>
	{
		public AlimentosEnDietaUsuarioMapper()
		{
			Table("AlimentosEnDietaUsuario");
			Id(x => x.Id, "id").GeneratedBy.Identity();
			// Nombre is mapped with an explicit string custom type.
			Map(x => x.Nombre, "Nombre").CustomType<string>();
			Map(x => x.Ingesta, "Ingesta").Not.Nullable();
			Map(x => x.Gramos, "Gramos").Not.Nullable();
			//Relaciones
			References(x => x.AlimentoInfo, "IDalimento").Not.Nullable();
		}
	}
}
