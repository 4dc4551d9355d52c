/*
 * Holds one settable double value, passed as an input-current-changed message.
 */
namespace UserControls
{
    public class InputCurrentChangedMessage
    {
        public InputCurrentChangedMessage(double value)
        {
            this.Value = value;
        }
    
        public double Value { get; set; }
    }
}
