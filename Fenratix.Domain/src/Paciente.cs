/*
 * Holds a patient's identity, contact details, medical history and lifestyle answers, mostly as
 * free text, plus an optional photo as raw bytes. Several classes in this namespace point back to
 * it through their Paciente property.
 */
using System;

namespace Fenratix.Domain
{
    public class Paciente
    {
       /// <summary>
       /// Named ID, unlike the Id used by every other class in this namespace. Code that finds keys
       /// by property name must handle this class separately.
       /// </summary>
       public virtual int ID { get; set; }
       public virtual string Nombre { get; set; }
       public virtual string Escolaridad { get; set; }
       /// <summary>
       /// Sex as a bool. This class does not define which value maps to which sex.
       /// </summary>
       public virtual bool Sexo { get; set; }
       public virtual DateTime FechaDeNacimiento { get; set; }
       public virtual string Estado { get; set; }
       public virtual string Ciudad { get; set; }
       public virtual string Telefono { get; set; }
       public virtual string Email { get; set; }
       public virtual string Domicilio { get; set; }
       public virtual string Motivo { get; set; }
       public virtual string Patologias { get; set; }
       public virtual string Estudios { get; set; }
       public virtual string Cirugias { get; set; }
       public virtual string Alergias { get; set; }
       public virtual string Vacunas { get; set; }
       public virtual string Antecedentes { get; set; }
       /// <summary>
       /// TipoDeSangre, Vegetariano and the three Frecuencia fields are Byte codes whose meaning
       /// this class does not define.
       /// </summary>
       public virtual Byte TipoDeSangre { get; set; }
       public virtual string ActividadLaboral { get; set; }
       public virtual string DescripcionLaboral { get; set; }
       public virtual string NivelDeEstres { get; set; }
       public virtual Byte Vegetariano { get; set; }
       public virtual string Deportes { get; set; }
       /// <summary>
       /// Quantities are free text while the matching frequencies are Byte codes. The two cannot be
       /// combined numerically without parsing the text first.
       /// </summary>
       public virtual string CigarroCantidad { get; set; }
       public virtual string AlcoholCantidad { get; set; }
       public virtual string DrogaCantidad { get; set; }
       public virtual Byte CigarroFrecuencia { get; set; }
       public virtual Byte AlcoholFrecuencia { get; set; }
       public virtual Byte DrogaFrecuencia { get; set; }
       /// <summary>
       /// Raw image bytes. The property is null until a photo is assigned.
       /// </summary>
       public virtual Byte[] Foto { get; set; }
    }
}
