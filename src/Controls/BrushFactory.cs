/*
 * Turns a small integer code into one of the predefined System.Drawing brushes; GetBrush is
 * virtual, so a derived factory can supply a different palette.
 */
namespace ElleRa.Controls
{
    public class BrushFactory
    {
        /// <summary>
        /// Codes 1 through 12 each have their own colour; 0, negative codes and anything above 12
        /// fall through to Wheat.
        /// </summary>
        public virtual System.Drawing.Brush GetBrush(int index)
        {
            switch (index)
            {
                case 1:
                    return System.Drawing.Brushes.Blue;
                case 2:
                    return System.Drawing.Brushes.Orange;
                case 3:
                    return System.Drawing.Brushes.Green;
                case 4:
                    return System.Drawing.Brushes.Brown;
                case 5:
                    return System.Drawing.Brushes.Gray;
                case 6:
                    return System.Drawing.Brushes.White;
                case 7:
                    return System.Drawing.Brushes.Red;
                case 8:
                    return System.Drawing.Brushes.Black;
                case 9:
                    return System.Drawing.Brushes.Yellow;
                case 10:
                    return System.Drawing.Brushes.Purple;
                case 11:
                    return System.Drawing.Brushes.Pink;
                case 12:
                    return System.Drawing.Brushes.LightGreen;
                default:
                    // Every result comes from System.Drawing.Brushes, shared objects that the
                    // caller does not own.
                    return System.Drawing.Brushes.Wheat;
            }
        }
    }
}
