/*
 * Tests check what DirectionButtons draws with a loaded or missing sheet, which click points
 * select a direction, that only an exact name sets the selection, and that a missing sheet warns
 * the monitor. A last test starts the mod through the stub loader and checks that only an
 * auto-loader chest's menu gets buttons. The test class is itself the monitor and records each log
 * call in a string.
 */
using System;
using Microsoft.Xna.Framework;
using Microsoft.Xna.Framework.Graphics;
using RotatableHoppers;
using StardewModdingAPI;
using StardewModdingAPI.Events;
using StardewValley;
using StardewValley.Menus;
using StardewValley.Objects;
using Xunit;

namespace Tests;

// DirectionButtons' sheet and monitor are static, so its tests share one class.
public sealed class DirectionButtonsTests : IMonitor
{
    /// <summary>
    /// xUnit makes a new instance for each test, so this starts empty and the StartsWith check sees
    /// only that test's warning.
    /// </summary>
    private string log = "";

    void IMonitor.Log(string message, LogLevel level) => this.log += level + ": " + message;

    [Fact]
    public void DrawShowsTheSheetOrTheFallback()
    {
        // RunOneFrame initializes the game, so the stub's LoadContent builds the white sheet and
        // box font that drawing needs.
        using var game = new Game1();
        game.RunOneFrame();
        Assert.Equal(new[] { Color.Gray, Color.White, Color.White, Color.Black }, Render(game.GraphicsDevice, "missing"));
        // The build output folder holds the sheet, so these samples differ from the fallback's
        // above.
        Assert.Equal(new[] { Color.Gray, Color.Gray, Color.White, Color.White }, Render(game.GraphicsDevice, AppContext.BaseDirectory));
    }

    // Up and Down (selected), beside and on the glyph.
    private static Color[] Render(GraphicsDevice device, string folder)
    {
        // Each call reloads the static sheet, so the second Render replaces the missing-folder
        // result.
        DirectionButtons.LoadCustomSprite(new ModHelper(folder));
        using var target = new RenderTarget2D(device, 256, 64);
        using var batch = new SpriteBatch(device);
        device.SetRenderTarget(target);
        batch.Begin();
        new DirectionButtons(0, 0).Draw(batch);
        batch.End();
        device.SetRenderTarget(null);
        var row = new Color[256];
        // Row 32 is the vertical middle of the 64-pixel-high target.
        target.GetData(0, new Rectangle(0, 32, 256, 1), row, 0, 256);
        return new[] { row[2], row[32], row[66], row[96] };
    }

    [Fact]
    public void ClickSelectsOnlyTheButtonUnderThePoint()
    {
        var buttons = new DirectionButtons(100, 50);
        // Point 356 lies 256 pixels right of the left edge at 100 and hits no button, so the
        // selection keeps its starting Down.
        Assert.False(buttons.TryClick(356, 60));
        Assert.Equal("Down", buttons.GetSelectedDirection());
        // Point (292, 50) sits on the top edge y = 50 and still selects Right.
        Assert.True(buttons.TryClick(292, 50));
        Assert.Equal("Right", buttons.GetSelectedDirection());
    }

    [Fact]
    public void SelectionIsSetOnlyByAnExactName()
    {
        var buttons = new DirectionButtons(0, 0);
        buttons.SetSelectedDirection("Left");
        // Lowercase "up" changes nothing, so matching is case-sensitive.
        buttons.SetSelectedDirection("up");
        Assert.Equal("Left", buttons.GetSelectedDirection());
    }

    [Fact]
    public void MissingSheetWarnsTheMonitor()
    {
        DirectionButtons.SetMonitor(this);
        DirectionButtons.LoadCustomSprite(new ModHelper("missing"));
        Assert.StartsWith("Warn: Failed to load custom direction sprite, using fallback: ", this.log);
    }

    [Fact]
    public void StartedModGivesOnlyAHoppersMenuTheButtons()
    {
        // The test's output folder must hold manifest.json, the mod's DLL and its sheet.
        var mod = (ModEntry)Program.LoadMod(AppContext.BaseDirectory);
        var helper = (ModHelper)mod.Helper;
        var hopper = new Chest { SpecialChestType = Chest.SpecialChestTypes.AutoLoader };
        // ModEntry subtracts 64 from y, so the buttons start at (0, 0).
        helper.Raise(new MenuChangedEventArgs(new ItemGrabMenu { context = hopper, yPositionOnScreen = 64 }));
        helper.Raise(new ButtonPressedEventArgs(SButton.MouseLeft, new Vector2(130, 10)));
        Assert.Equal("Left", mod.Buttons!.GetSelectedDirection());

        // A plain Chest has SpecialChestType None, so the menu change clears the buttons.
        helper.Raise(new MenuChangedEventArgs(new ItemGrabMenu { context = new Chest() }));
        Assert.Null(mod.Buttons);
    }
}
