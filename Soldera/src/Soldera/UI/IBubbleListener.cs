/*
 * Four bubble callbacks: will and did, each for appear and for disappear.
 */
namespace SOLDERA.UI
{
    public interface IBubbleListener
    {
        void OnDidAppearBubble(Bubble bubble);

        void OnWillAppearBubble(Bubble bubble);

        void OnDidDisappearBubble(Bubble bubble);

        void OnWillDisappearBubble(Bubble bubble);
    }
}
