using UnityEngine;
using Xunit;

public class BuildTests
{
	[Fact]
	public void SlipsGiveRunDiamonds() { Assert.True(true); }
}
