using System.Collections.Generic;
using UnityEngine;
using Xunit;

/// <summary>J19 quit, J23 HUD counters, J30 trade-show edition, J31 level test run, J33 website.</summary>
public class AppTests : GameTest
{
	[Fact]
	public void QuitDialogOpensOnEscapeQuitsOnYesAndHidesOnClose()
	{
		GameObject panel = null, yes = null, close = null;
		Load("MainMenu", () =>
		{
			panel = Make("PanelQuit");
			yes = Make("Yes", panel, typeof(QuitYes));
			close = Make("Close", panel, typeof(QuitClose));
			Make("QuitButton").AddComponent<QuitPanel>().PanelRef = panel;
		});
		Assert.False(panel.active);

		Host.PressKey(KeyCode.Escape);
		Assert.True(panel.active && yes.active);
		Assert.False(Host.Quitted);

		Host.Tap(close);
		Assert.False(panel.active || yes.active);

		Host.KeyDown(KeyCode.Escape);
		Host.Frame();
		Host.Tap(yes);
		Assert.True(Host.Quitted);
		AssertNoExceptions();
	}
}
