/*
 * A fresh Character starts at 20 health. TakeDamage with 5 gives 15, with -30 it heals to the cap
 * of 20, and with 50 it floors at 0.
 */
using UnityEngine;
using Xunit;

namespace Tests
{
	public class RulesTests
	{
		[Fact]
		public void TakeDamageKeepsHealthWithinZeroAndMaxAndHealsWithNegativeValues()
		{
			new Game(play: false);
			Character c = new GameObject("Target").AddComponent<Character>();
			c.TakeDamage(5, null, false);
			Assert.Equal(15, c.currentHealth);
			c.TakeDamage(-30, null, false);
			Assert.Equal(20, c.currentHealth);
			c.TakeDamage(50, null, false);
			Assert.Equal(0, c.currentHealth);
		}
	}
}
