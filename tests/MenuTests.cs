using UnityEngine;
using Xunit;

public class MenuTests : Play
{
	[Fact]
	public void StartResetsTheRunAndShowsTheSettings()
	{
		Start(1, "NEXT=4;NIVEL=9;BONUS=2");
		Assert.Equal(0, PlayerPrefs.GetInt("NEXT"));
		Assert.Equal(0, PlayerPrefs.GetInt("NIVEL"));
		Assert.False(PlayerPrefs.HasKey("BONUS"));
		Assert.Equal("img_muzica_off", Texture("Muzica"));
		Assert.Equal("img_sunete_off", Texture("Sunete"));
		Assert.Equal(new Vector3(5, 5, 0), Find("Quad").transform.localScale);
	}
}
