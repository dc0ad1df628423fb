using System;
using System.Globalization;
using System.Linq;
using System.Windows;
using System.Windows.Media;

namespace NutriChartsUserControl
{
    /// <summary>
    /// Draws its <see cref="BarModel"/> items as horizontal bars, one row each from top to bottom:
    /// the name and value on the left, then the bar in its colour, its length proportional to
    /// Value against the largest Value. The bar's Margin is kept free around it in its row.
    /// </summary>
    public class BarChart : ItemsChart
    {
        protected override void OnRender(DrawingContext drawingContext)
        {
            base.OnRender(drawingContext);
            BarModel[] barras = Items.OfType<BarModel>().ToArray();
            if (barras.Length == 0)
                return;

            double altoFila = ActualHeight / barras.Length;
            double anchoNombre = ActualWidth * 0.4;
            double maximo = barras.Max(barra => barra.Value);
            Typeface letra = new Typeface(FontFamily, FontStyle, FontWeight, FontStretch);
            double pixelsPerDip = VisualTreeHelper.GetDpi(this).PixelsPerDip;

            for (int i = 0; i < barras.Length; i++)
            {
                BarModel barra = barras[i];
                Thickness margen = barra.Margin;
                double arriba = i * altoFila + margen.Top;
                double altoBarra = Math.Max(0, altoFila - margen.Top - margen.Bottom);

                FormattedText texto = new FormattedText(barra.Name + " " + barra.Value.ToString("0.##"),
                    CultureInfo.CurrentUICulture, FlowDirection.LeftToRight, letra, FontSize, Foreground, pixelsPerDip);
                texto.MaxTextWidth = Math.Max(1, anchoNombre - margen.Left);
                texto.MaxLineCount = 1;
                texto.Trimming = TextTrimming.CharacterEllipsis;
                drawingContext.DrawText(texto, new Point(margen.Left, arriba + (altoBarra - texto.Height) / 2));

                if (maximo <= 0 || barra.Value <= 0)
                    continue;
                double largo = Math.Max(0, ActualWidth - anchoNombre - margen.Right) * barra.Value / maximo;
                drawingContext.DrawRectangle(new SolidColorBrush(barra.Color), null,
                    new Rect(anchoNombre, arriba, largo, altoBarra));
            }
        }
    }
}
