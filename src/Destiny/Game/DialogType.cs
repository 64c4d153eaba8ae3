namespace Destiny.Game
{
    /// <summary>
    /// The kinds of DialogueFactory.CreateDialogue, numbered as its callers pass them
    /// (1 a speech bubble over the head, 3 an emotion icon).
    /// </summary>
    public static class DialogType
    {
        public const int Bubble = 1;
        public const int EffectWord = 2;
        public const int Expression = 3;
    }
}
