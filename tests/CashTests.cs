using UnityEngine;
using Xunit;

public class CashTests : GameTest
{
	[Fact]
	public void BuyTakesAPriceUpToTheCashAndRefusesMore()
	{
		CashManager cash = new GameObject("CashManager").AddComponent<CashManager>();
		Assert.Same(cash, CashManager.instance);
		cash.SetCash(500);

		Assert.False(cash.Buy(501));
		Assert.Equal(500, cash.GetCash());
		Assert.True(cash.Buy(500));
		Assert.Equal(0, cash.GetCash());
	}
}
