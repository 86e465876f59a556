using System.Linq;
using UnityEngine;
using Xunit;

public class StartTests
{
	[Fact]
	public void ConfigAndStoresLoadAtStart()
	{
		Play.StartGame();

		Assert.Equal(new[] { 1, 2, 3 }, new[] { 0, 1, 2 }.Select(i => VGLoadUtil.getConfigObj().getStores().getIntValueAtIndex(i, 0)));
		SCVGCropProduct wheat = Assert.IsType<SCVGCropProduct>(VGObject.getObjectForKey("3_2_1"));
		Assert.Equal("Wheat", wheat.getName());
		Assert.Equal(2, wheat.getOutputCount());
		SCVGMakerProduct mill = Assert.IsType<SCVGMakerProduct>(VGObject.getObjectForKey("1_6_2"));
		Assert.Equal(6, mill.getTotalSlots());
		Assert.Equal(2, mill.getAvailableSlots());
		SCVGInAppItem gems = Assert.IsType<SCVGInAppItem>(VGObject.getObjectForKey("2_1_1"));
		Assert.Equal(10, gems.getPoints());
		Assert.Equal("com.farm.gems10", gems.getBundleIdentifier());
	}
}
