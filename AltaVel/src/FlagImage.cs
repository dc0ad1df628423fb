/*
 * An Image whose Origen string picks a flag picture: the code maps to a file name under
 * Resources/flags, and Source is set from the resulting pack URI. The same mapping appears in the
 * change callback and in the CLR setter. The setter sets Source, then Origen, which runs the
 * callback and sets Source again. Bindings, styles and direct SetValue calls go only through the
 * callback.
 */
using System;
using System.Windows.Media;
using System.Windows;
using System.Windows.Controls;

namespace AltaVel
{
    public class FlagImage : System.Windows.Controls.Image
    {
        /// <summary>
        /// Registered in the static constructor, so it exists before any instance is built.
        /// </summary>
        public static readonly DependencyProperty OrigenProperty;

        static FlagImage()
        {
            OrigenProperty = DependencyProperty.Register("Origen", typeof(String), typeof(FlagImage), new FrameworkPropertyMetadata(new PropertyChangedCallback(OnOrigenPropertyChanged)));

            // A theme style keyed by FlagImage is looked up instead of the one for Image.
            DefaultStyleKeyProperty.OverrideMetadata(typeof(FlagImage), new FrameworkPropertyMetadata(typeof(FlagImage)));
        }

        private static void OnOrigenPropertyChanged(DependencyObject source, DependencyPropertyChangedEventArgs e)
        {
            FlagImage flag = (FlagImage)source;
            String ruta = "Resources/flags/";
            String codigo = "";

            // Several codes share one file; "Usuario", null and any unknown code all get usr.
            switch ((String)e.NewValue)
            {
                case "AR":
                case "AF":
                case "ARF":
                    codigo = "ar";
                    break;
                case "CHI":
                case "MI":
                    codigo = "cl";
                    break;
                case "España":
                    codigo = "es";
                    break;
                case "SMAE":
                case "SMAE2":
                case "CBA":
                    codigo = "mx";
                    break;
                case "PERU":
                    codigo = "pe";
                    break;
                case "USDA":
                    codigo = "usda";
                    break;
                case "Usuario":
                    codigo = "usr";
                    break;
                default:
                    codigo = "usr";
                    break;
            }
            // Builds an ImageSource from the pack URI string to assign as Source.
            ImageSourceConverter conversor = new System.Windows.Media.ImageSourceConverter();
            flag.SetValue(System.Windows.Controls.Image.SourceProperty, conversor.ConvertFromString("pack://application:,,,/AltaVel;component/" + ruta + codigo + ".png"));
        }

        public String Origen
        {
            get
            {
                return (String)GetValue(OrigenProperty);
            }
            set
            {
                String ruta = "Resources/flags/";
                String codigo = "";

                // Same mapping as in OnOrigenPropertyChanged; a change to one must be made in the
                // other too.
                switch (value)
                {
                    case "AR":
                    case "AF":
                    case "ARF":
                        codigo = "ar";
                        break;
                    case "CHI":
                    case "MI":
                        codigo = "cl";
                        break;
                    case "España":
                        codigo = "es";
                        break;
                    case "SMAE":
                    case "SMAE2":
                    case "CBA":
                        codigo = "mx";
                        break;
                    case "PERU":
                        codigo = "pe";
                        break;
                    case "USDA":
                        codigo = "usda";
                        break;
                    case "Usuario":
                        codigo = "usr";
                        break;
                    default:
                        codigo = "usr";
                        break;
                }
                ImageSourceConverter conversor = new System.Windows.Media.ImageSourceConverter();
                SetValue(System.Windows.Controls.Image.SourceProperty, conversor.ConvertFromString("pack://application:,,,/AltaVel;component/" + ruta + codigo + ".png"));
                // When the value changes, this runs OnOrigenPropertyChanged, which sets the same
                // Source a second time.
                SetValue(OrigenProperty, value);
            }
        }
    }

}
