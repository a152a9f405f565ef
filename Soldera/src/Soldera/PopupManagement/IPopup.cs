/*
 * Popup kinds, and a disposable popup contract that opens, handles a touch and closes.
 */
using System;
using SOLDERA.UI;

namespace Soldera.PopupManagement
{
    public enum PopupType
    {
        DailyReward,
        AttackReport
    }

    public interface IPopup : IDisposable
    {
        void Open();
        void OnTouch(Popup popup);
        void Close();
    }
}
