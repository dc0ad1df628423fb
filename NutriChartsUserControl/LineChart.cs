using System;
using System.Collections.Generic;
using System.Linq;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Media;
using System.Windows.Shapes;

namespace NutriChartsUserControl
{
    /// <summary>
    /// Line chart of several <see cref="SeriesModel"/>s over one set of x-axis labels. Set Labels
    /// and ItemsSource, then call Redraw2; it also redraws itself when its size changes.
    /// </summary>
    public class LineChart : UserControl
    {
        private const double MargenIzquierdo = 50, MargenDerecho = 10, MargenArriba = 10, MargenAbajo = 24;

        private readonly Canvas lienzo = new Canvas { ClipToBounds = true };

        public LineChart()
        {
            Content = lienzo;
            SizeChanged += (sender, e) => Redraw2();
        }

        /// <summary>
        /// x-axis labels; label i is drawn under value i of every series.
        /// </summary>
        public string[] Labels { get; set; }

        /// <summary>
        /// The series to draw; null draws an empty chart.
        /// </summary>
        public IEnumerable<SeriesModel> ItemsSource { get; set; }

        /// <summary>
        /// Clears the chart and draws the axes, the labels, and every series as a polyline with a
        /// dot at each value, in the series colour. The y axis runs from the smallest to the
        /// largest value of all series.
        /// </summary>
        public void Redraw2()
        {
            lienzo.Children.Clear();

            List<SeriesModel> series = ItemsSource == null ? new List<SeriesModel>()
                : ItemsSource.Where(serie => serie != null && serie.Values != null && serie.Values.Length > 0).ToList();
            int puntos = Math.Max(Labels == null ? 0 : Labels.Length, series.Count == 0 ? 0 : series.Max(serie => serie.Values.Length));
            double ancho = ActualWidth - MargenIzquierdo - MargenDerecho;
            double alto = ActualHeight - MargenArriba - MargenAbajo;
            if (puntos == 0 || ancho <= 0 || alto <= 0)
                return;

            double minimo = series.Count == 0 ? 0 : series.Min(serie => serie.Values.Min());
            double maximo = series.Count == 0 ? 0 : series.Max(serie => serie.Values.Max());
            if (maximo == minimo)
            {
                minimo -= 1;
                maximo += 1;
            }
            double paso = puntos == 1 ? ancho : ancho / (puntos - 1);
            Func<int, double> x = i => MargenIzquierdo + (puntos == 1 ? ancho / 2 : i * paso);
            Func<double, double> y = valor => MargenArriba + alto - (valor - minimo) / (maximo - minimo) * alto;

            lienzo.Children.Add(new Line { X1 = MargenIzquierdo, Y1 = MargenArriba, X2 = MargenIzquierdo, Y2 = MargenArriba + alto, Stroke = Brushes.Gray });
            lienzo.Children.Add(new Line { X1 = MargenIzquierdo, Y1 = MargenArriba + alto, X2 = MargenIzquierdo + ancho, Y2 = MargenArriba + alto, Stroke = Brushes.Gray });
            Texto(maximo.ToString("0.##"), 0, y(maximo) - 8, MargenIzquierdo - 4, TextAlignment.Right, Foreground);
            Texto(minimo.ToString("0.##"), 0, y(minimo) - 8, MargenIzquierdo - 4, TextAlignment.Right, Foreground);

            if (Labels != null)
                for (int i = 0; i < Labels.Length; i++)
                    Texto(Labels[i], x(i) - paso / 2, MargenArriba + alto + 4, paso, TextAlignment.Center, Foreground);

            for (int s = 0; s < series.Count; s++)
            {
                SolidColorBrush color = new SolidColorBrush(series[s].Color);
                Polyline linea = new Polyline { Stroke = color, StrokeThickness = 2 };
                for (int i = 0; i < series[s].Values.Length; i++)
                {
                    Point punto = new Point(x(i), y(series[s].Values[i]));
                    linea.Points.Add(punto);
                    Ellipse marca = new Ellipse { Width = 6, Height = 6, Fill = color };
                    Canvas.SetLeft(marca, punto.X - 3);
                    Canvas.SetTop(marca, punto.Y - 3);
                    lienzo.Children.Add(marca);
                }
                lienzo.Children.Add(linea);
                Texto(series[s].Name, MargenIzquierdo + 8, MargenArriba + s * 16, ancho - 8, TextAlignment.Left, color);
            }
        }

        private void Texto(string texto, double izquierda, double arriba, double ancho, TextAlignment alineacion, Brush color)
        {
            TextBlock bloque = new TextBlock { Text = texto, Width = Math.Max(0, ancho), TextAlignment = alineacion, TextTrimming = TextTrimming.CharacterEllipsis, Foreground = color };
            Canvas.SetLeft(bloque, izquierda);
            Canvas.SetTop(bloque, arriba);
            lienzo.Children.Add(bloque);
        }
    }
}
