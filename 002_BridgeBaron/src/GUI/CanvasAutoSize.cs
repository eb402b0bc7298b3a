using System.Linq;
using System.Windows;
using System.Windows.Controls;

namespace BridgeBaron.GUI
{
     public class CanvasAutoSize : Canvas  
     {
        protected override Size MeasureOverride( Size constraint )
        {
            // we will try to be the size we want to be
          base.MeasureOverride(constraint);

        // Max throws on an empty sequence, so an empty canvas must return a zero size before the
        // children are scanned.
        if (Children.Count == 0)
            return new Size(0, 0);

        // The size is the furthest right and bottom edge of any child, so it fits every child's
        // offset plus its size.
        double maxRight = Children.OfType<UIElement>().Max( i => i.DesiredSize.Width +
          OffsetOrZero( (double)i.GetValue( Canvas.LeftProperty ) ) );

        double maxBottom = Children.OfType<UIElement>().Max( i => i.DesiredSize.Height +
          OffsetOrZero( (double)i.GetValue( Canvas.TopProperty ) ) );

        Size newSize = new Size( maxRight, maxBottom );
        return newSize;
    }

    // An unset Canvas offset is NaN; the child is then placed at zero.
    private static double OffsetOrZero( double offset )
    {
        return double.IsNaN( offset ) ? 0 : offset;
    }
  }
}
