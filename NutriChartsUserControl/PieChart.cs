using System;
using System.Linq;
using System.Windows;
using System.Windows.Media;

namespace NutriChartsUserControl
{
    /// <summary>
    /// Draws its <see cref="PieModel"/> items as a pie, each slice in its Brush with an angle
    /// proportional to its share of the total of all Values, clockwise from the top.
    /// Slices that are not above zero or not finite are left out; nothing is drawn while the
    /// total is zero.
    /// </summary>
    public class PieChart : ItemsChart
    {
        protected override void OnRender(DrawingContext drawingContext)
        {
            base.OnRender(drawingContext);
            PieModel[] rebanadas = Items.OfType<PieModel>().Where(rebanada => rebanada.Value > 0 && !double.IsInfinity(rebanada.Value)).ToArray();
            double total = rebanadas.Sum(rebanada => rebanada.Value);
            double radio = Math.Min(ActualWidth, ActualHeight) / 2;
            if (total <= 0 || radio <= 0)
                return;

            Point centro = new Point(ActualWidth / 2, ActualHeight / 2);
            double inicio = 0;
            foreach (PieModel rebanada in rebanadas)
            {
                double barrido = 360 * rebanada.Value / total;
                if (barrido >= 360)
                {
                    drawingContext.DrawEllipse(rebanada.Brush, null, centro, radio, radio);
                    continue;
                }

                StreamGeometry geometria = new StreamGeometry();
                using (StreamGeometryContext contexto = geometria.Open())
                {
                    contexto.BeginFigure(centro, true, true);
                    contexto.LineTo(PuntoEnCirculo(centro, radio, inicio), false, false);
                    contexto.ArcTo(PuntoEnCirculo(centro, radio, inicio + barrido), new Size(radio, radio), 0,
                        barrido > 180, SweepDirection.Clockwise, false, false);
                }
                geometria.Freeze();
                drawingContext.DrawGeometry(rebanada.Brush, null, geometria);
                inicio += barrido;
            }
        }

        private static Point PuntoEnCirculo(Point centro, double radio, double grados)
        {
            double radianes = grados * Math.PI / 180;
            return new Point(centro.X + radio * Math.Sin(radianes), centro.Y - radio * Math.Cos(radianes));
        }
    }
}
