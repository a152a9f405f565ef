/*
 * Callbacks for when a popup appears and when it disappears.
 */
namespace SOLDERA.UI
{
    public interface IPopupListener
    {
        void OnAppearPopup(Popup popup);
        void OnDisappearPopup(Popup popup);
    }
}
