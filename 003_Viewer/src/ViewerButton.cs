using System.Windows;
using System.Windows.Controls;
using System.Windows.Media;
using System.Windows.Shapes;

namespace Viewer
{
    /// <summary>
    /// A clickable icon placed on a canvas: 0 forward, 1 back, 2 close, 3 picture, 4 video,
    /// 5 play, 6 pause, 8 wait.
    /// </summary>
    public class ViewerButton : Grid
    {
        private static readonly string[] shapes =
        {
            "M 0,0 L 10,5 L 0,10 Z",
            "M 10,0 L 0,5 L 10,10 Z",
            "M 0,1 L 1,0 L 5,4 L 9,0 L 10,1 L 6,5 L 10,9 L 9,10 L 5,6 L 1,10 L 0,9 L 4,5 Z",
            "M 0,2 L 3,2 L 4,0 L 6,0 L 7,2 L 10,2 L 10,8 L 0,8 Z",
            "M 0,1 L 7,1 L 7,4 L 10,2 L 10,8 L 7,6 L 7,9 L 0,9 Z",
            "M 1,0 L 9,5 L 1,10 Z",
            "M 1,0 L 4,0 L 4,10 L 1,10 Z M 6,0 L 9,0 L 9,10 L 6,10 Z",
            "M 0,0 Z",
            "M 1,0 L 9,0 L 5,5 L 9,10 L 1,10 L 5,5 Z",
        };

        private readonly Path icon = new Path();

        public ViewerButton(Canvas parent, int index)
        {
            Background = Brushes.Transparent;
            icon.Stretch = Stretch.Uniform;
            icon.Fill = Brushes.White;
            Children.Add(icon);
            SetIcon(index);
            parent.Children.Add(this);
        }

        public void Position(double x, double y, double w, double h)
        {
            Global.SetPositionAndSize(this, x, y, w, h);
        }

        public void SetColor(Color color)
        {
            icon.Fill = new SolidColorBrush(color);
        }

        public void SetIcon(int index)
        {
            icon.Data = Geometry.Parse(shapes[index]);
        }

        public void ShowButton()
        {
            Global.Show(this);
        }

        public void HideButton()
        {
            Global.Hide(this);
        }
    }
}
