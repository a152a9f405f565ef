/*
 * Callback contract with one method per touch target: the player, or a given wallet item.
 */
using Shop;

namespace SOLDERA.Header
{
	public interface HeaderListener
	{
		void OnTouchHeaderPlayer();

		void OnTouchHeaderCurreny( IWalletItem walletItem );
	}
}
