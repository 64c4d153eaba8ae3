/*
 * Holds an attribute value together with its next refine value and refine level.
 */
namespace Destiny.Game
{
    public class RefineAttributeValue_UI
    {
        public RefineAttributeValue_UI()
        {

        }

        public AttributeValue AttrValue { get; set; }

        public int NextRefineValue { get; set; }
        public int RefinelLevel { get; set; }
    }
}
