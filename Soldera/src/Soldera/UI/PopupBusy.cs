/*
 * A popup that cannot be dismissed by touching its background; everything else is left to the base
 * popup.
 */
using UnityEngine;
using Shop;
using SOLDERA.Map;

namespace SOLDERA.UI
{
	public class PopupBusy : PopupBasic
	{
		
		public PopupBusy ()
		{
		
		}
		
		public override void Awake ()
		{
			base.Awake ();
			
			SetCancelOnTouchBackground (false);
		}
		
		public override void Load ()
		{
			base.Load ();
		}

		public override void OnDestroy ()
		{
			base.OnDestroy ();
		}
	}
}
