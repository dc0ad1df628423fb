/*
 * Adds an ImageSource dependency property to Button, registered once in the static constructor
 * with a null default, so styles, templates and bindings can supply an image for each menu button.
 */
using System.Windows;
using System.Windows.Controls;
using System.Windows.Media;

namespace AltaVel {
    public class MenuButton : Button {

        public ImageSource ImageSource {
            get { return (ImageSource)GetValue(ImageSourceProperty); }
            set { SetValue(ImageSourceProperty, value); }
        }
        public static readonly DependencyProperty ImageSourceProperty;

        static MenuButton() {
            ImageSourceProperty = DependencyProperty.Register("ImageSource", typeof(ImageSource), typeof(MenuButton), new PropertyMetadata(null));
        }
    }
}
