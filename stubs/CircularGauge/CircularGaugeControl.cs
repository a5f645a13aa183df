// Stand-in for the outside CircularGauge control library, which can't be had here: it draws a
// plain dial and a pointer turned CurrentValue degrees clockwise from north, and holds only the
// members that the program uses.
using System;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Media;

namespace CircularGauge
{
    public class CircularGaugeControl : Control
    {
        public static readonly DependencyProperty CurrentValueProperty = DependencyProperty.Register(
            "CurrentValue", typeof(double), typeof(CircularGaugeControl),
            new FrameworkPropertyMetadata(0.0, FrameworkPropertyMetadataOptions.AffectsRender));

        /// <summary>
        /// The pointer's angle in degrees clockwise from north.
        /// </summary>
        public double CurrentValue
        {
            get { return (double)GetValue(CurrentValueProperty); }
            set { SetValue(CurrentValueProperty, value); }
        }

        /// <summary>
        /// Set by the program before each new value; the pointer is drawn afresh at every value.
        /// </summary>
        public bool ResetPointerOnStartUp { get; set; }

        public CircularGaugeControl()
        {
            Width = 200;
            Height = 200;
        }

        protected override void OnRender(DrawingContext drawingContext)
        {
            double radius = Math.Min(ActualWidth, ActualHeight) / 2;
            Point centre = new Point(ActualWidth / 2, ActualHeight / 2);
            drawingContext.DrawEllipse(Brushes.WhiteSmoke, new Pen(Brushes.DimGray, 2), centre, radius - 1, radius - 1);

            double angle = CurrentValue * Math.PI / 180;
            Point tip = new Point(centre.X + (radius - 10) * Math.Sin(angle), centre.Y - (radius - 10) * Math.Cos(angle));
            drawingContext.DrawLine(new Pen(Brushes.DarkGreen, 3), centre, tip);
            drawingContext.DrawEllipse(Brushes.DarkGreen, null, centre, 4, 4);
        }
    }
}
