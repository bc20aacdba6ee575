/*
 * Checks CashManager on a bare GameObject: Buy refuses a price above the cash and leaves it
 * unchanged, takes a price equal to it, and AddWonCash doubles only after UnlockCashDoubler.
 */
using UnityEngine;
using Xunit;

public class CashTests : GameTest
{
	[Fact]
	public void BuyTakesAPriceUpToTheCashAndRefusesMore()
	{
		CashManager cash = new GameObject("CashManager").AddComponent<CashManager>();
		cash.SetCash(500);

		Assert.False(cash.Buy(501));
		Assert.Equal(500, cash.GetCash());
		Assert.True(cash.Buy(500));
		Assert.Equal(0, cash.GetCash());
	}

	[Fact]
	public void WonCashIsDoubledOnlyWithTheDoubler()
	{
		CashManager cash = new GameObject("CashManager").AddComponent<CashManager>();
		cash.AddWonCash(50);
		Assert.Equal(50, cash.GetCash());
		cash.UnlockCashDoubler();
		cash.AddWonCash(50);
		// 50 before the doubler, then 50 doubled to 100, gives 150.
		Assert.Equal(150, cash.GetCash());
	}
}
