/*
 * Stages faction fields for creation or editing. The blazon change goes through a purchase
 * listener at BlazonEditionPrice, and Confirm reports to an IFactionActionHandler.
 */
using Shop;

namespace Faction
{
	public interface IEditableFaction
	{
		FactionEditionMode EditionMode { get; }

		int BlazonId { get; }
		void SetBlazonId(int blazonId, IPurchaseListener purchaseHandler);
		void ResetBlazonId();
		Shop.Transaction BlazonEditionPrice { get; }

		FactionRecruitmentType RecruitmentType { get; set; }

		string FactionName { get; set; }
		string FactionDesc { get; set; }
		Country FactionCountry { get; set; }

		void Cancel();
		void Confirm(IFactionActionHandler handler);
	}
}
