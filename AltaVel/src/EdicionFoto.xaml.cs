/*
 * A user control that loads a picture (a packaged default or a file the user picks), rotates it in
 * 90-degree steps, and lets the user drag and resize a square selection box, cuadro, over it.
 * rotar rebuilds the chain BitmapImage → TransformedBitmap → Image, puts the box back to its start
 * size and place, and calls crop. The mouse handlers change the box's right and bottom margins and
 * its size, then call crop, so cbitmap and the preview always hold the latest square cut. While
 * the resize handle is held, the handled flag stops the move handlers from also acting. Aceptar
 * and Cancelar are bubbling routed events for the container to handle.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Media.Imaging;
using System.Windows.Input;
using System.Windows.Media;
using Microsoft.Win32;

namespace AltaVel
{
    /// <summary>
    /// Lógica de interacción para EdicionFoto.xaml
    /// </summary>
    public partial class EdicionFoto : UserControl
    {
        #region Enrutables
        /// <summary>
        /// <para>Enrutable para el evento Click de aceptar.</para>
        /// </summary>
        public static readonly RoutedEvent AceptarEvent = EventManager.RegisterRoutedEvent("Aceptar", RoutingStrategy.Bubble, typeof(RoutedEventHandler), typeof(EdicionFoto));
        /// <summary>
        /// <para>Enrutable para el evento Click de cancelar.</para>
        /// </summary>
        public static readonly RoutedEvent CancelarEvent = EventManager.RegisterRoutedEvent("Cancelar", RoutingStrategy.Bubble, typeof(RoutedEventHandler), typeof(EdicionFoto));

        /// <summary>
        /// <para>Evento Aceptar</para>
        /// </summary>
        public event RoutedEventHandler Aceptar
        {
            // Handlers live in the routed-event store, so ancestors can also listen for the
            // bubbling event without a reference to this control.
            add { AddHandler(AceptarEvent, value); }
            remove { RemoveHandler(AceptarEvent, value); }
        }
        /// <summary>
        /// <para>Evento click de aceptar.</para>
        /// </summary>
        private void buttonAceptar_Click(object sender, RoutedEventArgs e)
        {
            // cbitmap already holds the latest crop when this fires, because crop runs after every
            // change.
            RaiseEvent(new RoutedEventArgs(EdicionFoto.AceptarEvent));
        }

        /// <summary>
        /// <para>Evento Cancelar.</para>
        /// </summary>
        public event RoutedEventHandler Cancelar
        {
            add { AddHandler(CancelarEvent, value); }
            remove { RemoveHandler(CancelarEvent, value); }
        }
        /// <summary>
        /// <para>Evento click de Cancelar.</para>
        /// </summary>
        private void buttonCancelar_Click(object sender, RoutedEventArgs e)
        {
            RaiseEvent(new RoutedEventArgs(EdicionFoto.CancelarEvent));
        }
        #endregion
        #region inicialDeclaraciones
        /// <summary>
        /// Image element now shown in gridFoto; each rotar call replaces it, so the old one is
        /// removed by reference first.
        /// </summary>
        System.Windows.Controls.Image rotated;
        System.Windows.Media.Imaging.BitmapImage bitmap;
        /// <summary>
        /// Rotated bitmap; crop uses it as its source and scales by its pixel size.
        /// </summary>
        System.Windows.Media.Imaging.TransformedBitmap tbitmap;
        /// <summary>
        /// Absolute URI or path of the picture to load; new Uri in rotar needs it absolute.
        /// </summary>
        string direccion;
        /// <summary>
        /// Stays true until a file is picked; show uses it to disable Rotar and Aceptar.
        /// </summary>
        bool sinFotoSeleccionada = true;
        /// <summary>
        /// Current rotation in degrees, kept to 0, 90, 180 or 270 by buttonRotar_Click.
        /// </summary>
        double angle;
        /// <summary>
        /// Last square cut, rebuilt on each crop call.
        /// </summary>
        public System.Windows.Media.Imaging.CroppedBitmap cbitmap; 
        #endregion

        #region declaraciones

        // Values used while moving border
        System.Windows.Point startPoint = new System.Windows.Point();
        /// <summary>
        /// startPoint and startMargin are taken at mouse-down, so every move measures from the
        /// press, not from the last move event.
        /// </summary>
        Thickness startMargin = new System.Windows.Thickness();

        // Values used while resizing border
        double startHeight = 0;

        /// <summary>
        /// True while the resize handle is being dragged; the List_ handlers skip their work so the
        /// box is not moved at the same time.
        /// </summary>
        bool handled = false;

        public EdicionFoto()
        {
            // Set before InitializeComponent; setDefaultImage can still change it before Loaded
            // calls rotar.
            direccion = "pack://application:,,,/AltaVel;component/Resources/fotoDefault.png";
            InitializeComponent();
        }

        #region valores máximos y mínimos del tamaño del cuadro de selección
        // Right/Bottom-Margins
        double rightMaximo;
        /// <summary>
        /// The limits below are recomputed at each resize press and bound the margins and size for
        /// that one drag.
        /// </summary>
        double bottomMaximo;
        // Height
        double heightMaximo;
        double rightMinimo;
        double bottomMinimo;
        #endregion   
        #endregion

        #region Control de la imagen
        private void UserControl_Loaded(object sender, RoutedEventArgs e)
        {
            // Resets angle so later Rotar clicks count from the original orientation.
            angle = 0;
            rotar(0);
        }

        public void setDefaultImage(string imagen)
        {
            // Only a file name under Resources is expected; it shows on the next rotar call and
            // leaves sinFotoSeleccionada unchanged.
            direccion = "pack://application:,,,/AltaVel;component/Resources/" + imagen;
        }
        /// <summary>
        /// <para>Método rotar que se encarga de rotar y mostrar
        /// la imagen proporcionada.</para>
        /// <para>Inicializa la imagen y la pone original en la orientación.</para>
        /// </summary>
        /// <param name="angle">Ángulo de rotación en grados.</param>
        public void rotar(double angle)
        {
            #region Remueve la imagen
            // Both the imagen element and any earlier rotated are taken out, so only the new
            // picture is inserted at index 0.
            gridFoto.Children.Remove(imagen);
            gridFoto.Children.Remove(rotated);

            #endregion

            #region Inicialización de la imagen
            rotated = new System.Windows.Controls.Image();
            tbitmap = new System.Windows.Media.Imaging.TransformedBitmap();
            bitmap = new System.Windows.Media.Imaging.BitmapImage();


            bitmap.BeginInit();
            // Decodes at 600 px tall with the width scaled to keep the aspect, so the later pixel
            // sizes are those of this decoded, rotated copy.
            bitmap.DecodePixelHeight = 600;
            bitmap.UriSource = new Uri(direccion);
            bitmap.EndInit();

            tbitmap.BeginInit();
            tbitmap.Source = bitmap;
            // TransformedBitmap takes only right-angle rotations; callers pass 0 or a multiple of
            // 90.
            tbitmap.Transform = new System.Windows.Media.RotateTransform(angle);
            tbitmap.EndInit();

            rotated.Source = tbitmap;
            rotated.Stretch = Stretch.UniformToFill;

            #endregion

            #region Inclinación del control principal
            // ang is the angle of the picture's diagonal, between 0 and π/2; the width shrinks as
            // the picture gets taller. Example: 800×600 gives ang = atan(0.75) ≈ 0.6435 and width
            // ≈ (1000 - 193) × 0.8 ≈ 646.
            double ang = Math.Atan((double)tbitmap.PixelHeight / tbitmap.PixelWidth);
            gridPrincipal.Width = (1000 - ((ang) * 300)) * Math.Cos(ang);
            #endregion

            // Inserta la imagen
            gridFoto.Children.Insert(0, rotated);

            // controla la localización del cuadro de selección 

            #region
            double imageMaxRight = gridFoto.ActualWidth;
            double imageMaxBottom = cuadro.Margin.Bottom;
            double right = cuadro.ActualWidth;
            #endregion

            // Layout runs here so gridFoto's ActualWidth and ActualHeight match the new picture
            // before the box is sized.
            gridPrincipal.UpdateLayout();

            // defino arbitrariamente el tamaño de la imagen
            cuadro.Width = Math.Min(gridFoto.ActualWidth - 1, 100);
            cuadro.Height = Math.Min(gridFoto.ActualHeight - 1, 100);

            cuadro.Width = cuadro.Height = Math.Min(cuadro.Width, cuadro.Height);

            // With zero margins, crop reads zero for Margin.Right and Margin.Bottom.
            cuadro.Margin = new Thickness(0, 0, 0, 0);
            // Laid out again so the ActualWidth and ActualHeight that crop reads match the new box
            // size.
            gridPrincipal.UpdateLayout();

            crop();
        }
        /// <summary>
        /// <para>Escucha del evento click de rotar(RoutedEvent)</para>
        /// </summary>
        public void buttonRotar_Click(object sender, RoutedEventArgs e)
        {
            // 270 + 90 = 360 wraps to 0, so angle cycles through four values.
            angle += 90;
            angle %= 360;
            rotar(angle);
        }
        /// <summary>
        /// <para>Escucha del evento clic de Seleccionar Foto (RoutedEvent)</para>
        /// </summary>
        private void buttonSeleccionarImagen_Click(object sender, RoutedEventArgs e)
        {
            OpenFileDialog dlg = new OpenFileDialog();
            dlg.FileName = "";
            dlg.DefaultExt = ".jpg";
            dlg.Filter = "Imágenes|*.png;*.jpg;*.jpeg;*.bmp|Todos los archivos|*.*";

            // Only a confirmed dialog returns true; cancelling keeps the current picture and
            // state.
            bool? result = dlg.ShowDialog();

            if (result == true && result.HasValue)
            {
                direccion = dlg.FileName;
                angle = 0;
                // The new file is loaded unrotated, and the box goes back to its start.
                rotar(0);
                buttonAceptar.IsEnabled = true;
                buttonRotar.IsEnabled = true;
                sinFotoSeleccionada = false;

            }
        }
        /// <summary>
        /// <para>Visualiza el UserControl.</para>
        /// <para>Controla los botones que están habilitados en caso de
        /// que exista una foto seleccionada.</para>
        /// </summary>
        public void show()
        {
            // Only disables; the buttons are enabled after a file is chosen, and nothing disables
            // them again once one is.
            if (sinFotoSeleccionada)
            {
                buttonRotar.IsEnabled = false;
                buttonAceptar.IsEnabled = false;
            }
            this.Visibility = Visibility.Visible;
        }
        /// <summary>
        /// <para>Realiza el crop de la imagen y la posiciona y prepara para enviar a
        /// a la siguiente página.</para>
        /// </summary>
        private void crop()
        {
            cbitmap = new System.Windows.Media.Imaging.CroppedBitmap();

            cbitmap.BeginInit();
            cbitmap.Source = tbitmap;

            // The box's distance from the area's top is area height minus box height minus bottom
            // margin, scaled to pixels. Example: area 400, box 100, margin 50, 600 px gives 600 ×
            // 250 / 400 = 375.
            int cropTop = (int)((tbitmap.PixelHeight * (gridFoto.ActualHeight - cuadro.ActualHeight - cuadro.Margin.Bottom))
                        / gridFoto.ActualHeight);

            // Same scaling across, using the right margin to find the distance from the left.
            int cropLeft = (int)((tbitmap.PixelWidth * (gridFoto.ActualWidth - cuadro.ActualWidth - cuadro.Margin.Right))
                        / gridFoto.ActualWidth);
            // The side uses the height ratio only and serves as both width and height, so the cut
            // is square in pixels. Example: 600 × 100 / 400 = 150.
            int tamano = (int)(tbitmap.PixelHeight * (cuadro.ActualHeight / gridFoto.ActualHeight));

            // A negative offset, when box plus margin exceed the area, is raised to zero.
            cropTop = cropTop >= 0 ? cropTop : 0;
            cropLeft = cropLeft >= 0 ? cropLeft : 0;
            cbitmap.SourceRect = new System.Windows.Int32Rect(cropLeft, cropTop, tamano, tamano);

            cbitmap.EndInit();

            // cropped is the preview element that shows the cut.
            cropped.Source = cbitmap;
        }


        #endregion

        #region Movimiento del cuadro
        private void List_PreviewMouseLeftButtonDown(object sender, MouseButtonEventArgs e)
        {


            // Presses that start a resize are skipped here.
            if (handled == false)
            {
                // Measured from the window root, so moving the box does not shift the reference
                // frame.
                startPoint = e.GetPosition(null);
                startMargin = cuadro.Margin;
                // Capture keeps MouseMove coming even when the pointer leaves the box.
                cuadro.CaptureMouse();


            }

        }


        private void List_MouseMove(object sender, MouseEventArgs e)
        {

            if (handled == false)
            {


                System.Windows.Point mousePos = e.GetPosition(null);
                // Start minus current: moving left or up gives positive values, which grow the
                // right and bottom margins.
                System.Windows.Vector diff = startPoint - mousePos;


                if (e.LeftButton == MouseButtonState.Pressed)
                {
                    // Movement below the system drag thresholds is ignored, so a plain click does
                    // not move the box.
                    if (Math.Abs(diff.X) > SystemParameters.MinimumHorizontalDragDistance
                        || Math.Abs(diff.Y) > SystemParameters.MinimumVerticalDragDistance)
                    {
                        #region código que limita que el cuadro se salga de la imagen a izquierda y arriba

                        // Vertical y horizontal
                        double right = startMargin.Right + diff.X < 0 ? 0 :
                            (startMargin.Right + diff.X > gridFoto.ActualWidth - cuadro.ActualWidth ?
                            gridFoto.ActualWidth - cuadro.ActualWidth :
                            startMargin.Right + diff.X);
                        // Each margin is clamped to 0 … area size - box size so the box stays
                        // inside. Example: area 400, box 100, start 250, diff 80 → 330, clamped to
                        // 300.
                        double bottom = startMargin.Bottom + diff.Y < 0 ? 0 :
                            (startMargin.Bottom + diff.Y > gridFoto.ActualHeight - cuadro.ActualHeight ?
                            gridFoto.ActualHeight - cuadro.ActualHeight :
                            startMargin.Bottom + diff.Y);
                        #endregion

                        // Top and left stay zero; only the right and bottom margins place the box.
                        cuadro.Margin = new Thickness(0, 0, right, bottom);
                        crop();
                    }
                }
            }
        }

        private void List_MouseUp(object sender, MouseEventArgs e)
        {
            if (handled == false)
            {
                cuadro.ReleaseMouseCapture();

            }
        }
        #endregion

        #region cambiar tamaño cuadro

        private void Handle_PreviewMouseLeftButtonDown(object sender, MouseButtonEventArgs e)
        {
            // Snapshot taken at the press; each move measures from it.
            startPoint = e.GetPosition(null);
            startHeight = cuadro.ActualHeight;
            startMargin = cuadro.Margin;

            double rightPegado; // diferencia entre el margin derecho del cuadro y el margen
            // derecho del control de la imagen más un pequeño margen
            double bottomPegado; // diferencia entre el margin inferior del cuadro y el margen
            // inferior del control de la imagen más un pequeño margen
            rightPegado = gridFoto.ActualWidth - startMargin.Right - cuadro.ActualWidth;
            // rightPegado and bottomPegado are the gaps from the box's left and top edges to the
            // area's left and top.
            bottomPegado = gridFoto.ActualHeight - startMargin.Bottom - cuadro.ActualHeight;

            // Margins rise by diff.Y as the size falls by the same amount, so the left and top
            // edges stay put; these maxima keep the box at least 20 px on a side.
            rightMaximo = gridFoto.ActualWidth - rightPegado - 20; // +20 para corregir errores
            bottomMaximo = gridFoto.ActualHeight - bottomPegado - 20;

            // The smaller of height + bottom and width + right is the size at which the box first
            // meets the area's bottom or right edge. Example: box 100, bottom 50, right 120 → 150.
            heightMaximo = ((cuadro.ActualHeight + startMargin.Bottom) < (cuadro.ActualWidth + startMargin.Right)) ?
                cuadro.ActualHeight + startMargin.Bottom : cuadro.ActualWidth + startMargin.Right;

            // At that largest size, the right margin still left is (width + right) - (height +
            // bottom), floored at 0. Example above: 220 - 150 = 70, while bottomMinimo is -70 → 0.
            rightMinimo = cuadro.ActualWidth + startMargin.Right - cuadro.ActualHeight - startMargin.Bottom;
            rightMinimo = rightMinimo < 0 ? 0 : rightMinimo;
            bottomMinimo = cuadro.ActualHeight + startMargin.Bottom - cuadro.ActualWidth - startMargin.Right;
            bottomMinimo = bottomMinimo < 0 ? 0 : bottomMinimo;

            // Set before capture so the List_ handlers ignore this drag.
            handled = true;
            handle.CaptureMouse();
        }

        private void Handle_MouseMove(object sender, MouseEventArgs e)
        {

            System.Windows.Point mousePos = e.GetPosition(null);
            System.Windows.Vector diff = startPoint - mousePos;
            if (e.LeftButton == MouseButtonState.Pressed)
            {
                // Unlike moving, any movement at all counts, with no drag threshold.
                if (Math.Abs(diff.X) > 0 || Math.Abs(diff.Y) > 0)
                {
                    // Both margins follow diff.Y only, so vertical motion drives the resize and
                    // the box stays square. Example: drag down 30 → right 120 → 90, bottom 50 →
                    // 20, height 100 → 130.
                    double rightCalculo = startMargin.Right + diff.Y;
                    double bottomCalculo = startMargin.Bottom + diff.Y;


                    double right = (rightCalculo > rightMaximo ? rightMaximo : (rightCalculo < rightMinimo ? rightMinimo : rightCalculo));
                    double bottom = (bottomCalculo > bottomMaximo ? bottomMaximo : (bottomCalculo < bottomMinimo ? bottomMinimo : bottomCalculo));

                    cuadro.Margin = new Thickness(0, 0, right, bottom);
                    // Height is clamped to 20 … heightMaximo, and the width copies it.
                    cuadro.Height = ((startHeight - diff.Y) < 20 ? 20 : ((startHeight - diff.Y) > heightMaximo ? heightMaximo : startHeight - diff.Y));
                    cuadro.Width = cuadro.Height;
                    // The layout is brought up to date so that crop reads the new actual size.
                    cuadro.UpdateLayout();
                    crop();
                }
            }
        }

        private void Handle_MouseUp(object sender, MouseEventArgs e)
        {
            handle.ReleaseMouseCapture();
            // Clearing the flag lets the box be moved again.
            handled = false;
        }

        #endregion

    }
}
