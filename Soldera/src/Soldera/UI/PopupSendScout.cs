/*
 * A send-scout popup that only sets a fixed literal title in Awake; its construction and
 * destruction are left entirely to PopupBasic.
 */
using UnityEngine;
using Com.NordeVo.Core.Event;
using Com.NordeVo.Localization;
using Shop;
using SOLDERA.Utility;
using SOLDERA.Map;
using SOLDERA.Tutorial;
using SOLDERA.Primitive;
using Troops;

namespace SOLDERA.UI
{
    public class PopupSendScout : PopupBasic
    {
        public PopupSendScout() : base()
        {

        }

        // Use this for initialization
        public override void Awake()
        {
            base.Awake();
            SetTitle("youhou");
        }

        public override void OnDestroy()
        {
            base.OnDestroy();
        }
    }
}
