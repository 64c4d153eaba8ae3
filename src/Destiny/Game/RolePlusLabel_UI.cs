/*
 * Pairs an attribute value with the label text shown for it.
 */
namespace Destiny.Game
{
    public class RolePlusLabel_UI
    {
        public AttributeValue AttributeValue;

        public string Text;

        public RolePlusLabel_UI(AttributeValue attr, string text)
        {
            AttributeValue = attr;
            Text = text;
        }
    }
}
