/*
 * Builds the boss comm-room UI from a prefab under the NGUI root and registers two dialog bubbles,
 * Host and Boss, at positions read from CommRoom.instance. It then moves and narrows the Host
 * bubble. Continue-button text, callback and visibility are delegated to that UI. The constructor
 * reads CommRoom.instance, so it can only run once that instance exists.
 */
using UnityEngine;
using Soldera.CommRoom;

namespace SOLDERA.UI
{
    public class BossBubbleManager : PhylactereUI_Manager
    {
        public CommRoomBossUI commRoomBossUI { get; private set; }

        public BossBubbleManager()
        {
            commRoomBossUI = GameObject.Instantiate(Resources.Load<GameObject>("Prefabs/UI/CommRoomBossUI")).GetComponent<CommRoomBossUI>();
            Utility.NGUIUtility.GetInstance().RelateParentChild(Utility.NGUIUtility.GetInstance().transform, commRoomBossUI.transform);
            // Scale is reset to one after reparenting under the NGUI root.
            commRoomBossUI.transform.localScale = Vector3.one;

            Register("Host", "Prefabs/UI/PhylactereUI_Dialog", commRoomBossUI.transform, new Vector3(CommRoom.instance.hostBubblePosition.x, CommRoom.instance.hostBubblePosition.y, 0.0f));
            Register("Boss", "Prefabs/UI/PhylactereUI_Dialog", commRoomBossUI.transform, new Vector3(CommRoom.instance.bossBubblePosition.x, CommRoom.instance.bossBubblePosition.y, 0.0f));

            // Host x is derived from the camera aspect: at 16:9, 1.778 × 720 × 0.35 ≈ 448, so x =
            // -448 + 50 = -398; y keeps the registered value.
            Move("Host", new Vector3(-Utility.NGUIUtility.GetInstance().GetCamera().aspect * 720.0f * 0.35f + 50.0f, CommRoom.instance.hostBubblePosition.y, 0.0f));
            // Only the Host label is narrowed, to 320; Boss keeps its prefab width.
            ResizeWidth("Host", 320);
        }

        public void SetPivot(string phylactereId, PhylactereUI_DialogBase.Pivot pivot)
        {
            if (phylacteres[phylactereId] == null)
            {
                Debug.Log("RefreshText: Unregistered phylactere ID: " + phylactereId);
                return;
            }

            phylacteres[phylactereId].CurrentPivot = pivot;
        }

        public override void SetContinueText(string text)
        {
            commRoomBossUI.ContinueLabel.text = text;
        }

        public override void SetContinueCallback(EventDelegate continueCallback)
        {
            commRoomBossUI.SetContinueCallback(continueCallback);
        }

        public override void ShowContinueButton(bool mode)
        {
            commRoomBossUI.ShowContinueButton(mode);
        }
    }
}
