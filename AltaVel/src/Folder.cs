/*
 * Builds the nodes of the Arbol tree: sections come from the short constructor and keep their
 * entries in SubFolders, while the three static builders make leaf entries with a fixed icon name
 * and Accion. Properties are set only in the constructor, so changing a node means building a new
 * one.
 */
using System;
using System.Collections.ObjectModel;

namespace AltaVel
{
    /// <summary>
    /// Node of the Arbol tree: a section (with its entries as SubFolders) or one entry of a
    /// section, whose Accion tells what choosing it does: "New", "Open" (the consultation of
    /// FechaConsulta) or "Graph".
    /// </summary>
    public class Folder
    {
        public Folder(string nombre, string icono, string seccion, string accion, DateTime fechaConsulta, ObservableCollection<Folder> subFolders)
        {
            Nombre = nombre;
            Icono = icono;
            Seccion = seccion;
            Accion = accion;
            FechaConsulta = fechaConsulta;
            SubFolders = subFolders;
        }

        public Folder(string nombre, string seccion, ObservableCollection<Folder> subFolders)
            : this(nombre, "folder", seccion, "", new DateTime(), subFolders)
        {
        }

        public string Nombre { get; private set; }
        public string Icono { get; private set; }
        public string Seccion { get; private set; }
        public string Accion { get; private set; }
        public DateTime FechaConsulta { get; private set; }
        public ObservableCollection<Folder> SubFolders { get; private set; }

        public static Folder NewDocumentBuilder(string seccion)
        {
            // Leaf nodes pass null for SubFolders, so code that walks the tree must test for null
            // before reading children.
            return new Folder("Nueva consulta", "new", seccion, "New", new DateTime(), null);
        }

        public static Folder DocumentBuilder(string seccion, DateTime fechaConsulta)
        {
            // The label is the date in the current culture's short format, with no time, so two
            // consultations on one day get the same label.
            return new Folder(fechaConsulta.ToShortDateString(), "document", seccion, "Open", fechaConsulta, null);
        }

        public static Folder GraphDocumentBuilder(string seccion)
        {
            return new Folder("Gráficas de evolución", "graph", seccion, "Graph", new DateTime(), null);
        }

        public override string ToString()
        {
            return Nombre;
        }
    }
}
