/*
 * Highlights a set of UI widgets, exposes the current set, stops highlighting, and can be switched
 * on or off. highlightSize defaults to 64.
 */
namespace SOLDERA.Map.UI
{
    public interface I_UI_HighlighterProvider
    {
        bool Enabled
        {
            get;
            set;
        }

        UIWidget[] HighlightedWidgets
        {
            get;
        }

        void HighlightWidgets( UIWidget[] highlightedWidgets , int highlightSize = 64 );
        void StopHighlights();
    }
}
