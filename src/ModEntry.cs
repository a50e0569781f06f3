/*
 * Shows direction buttons above a hopper's chest menu and passes drawing and left clicks to them.
 * Entry sets the shared monitor first, so a failed sheet load in the next step can warn.
 */
using StardewModdingAPI;
using StardewValley.Menus;
using StardewValley.Objects;

namespace RotatableHoppers
{
    internal sealed class ModEntry : Mod
    {
        internal DirectionButtons? Buttons { get; private set; }

        public override void Entry(IModHelper helper)
        {
            DirectionButtons.SetMonitor(this.Monitor);
            DirectionButtons.LoadCustomSprite(helper);
            // Each menu change replaces Buttons. An auto-loader chest's menu gets a fresh set 64
            // pixels above its top-left corner, and any other menu gives null, so the ?. calls
            // below neither draw nor click.
            helper.Events.Display.MenuChanged += (sender, e) => this.Buttons =
                e.NewMenu is ItemGrabMenu { context: Chest { SpecialChestType: Chest.SpecialChestTypes.AutoLoader } } menu
                    ? new DirectionButtons(menu.xPositionOnScreen, menu.yPositionOnScreen - 64)
                    : null;
            helper.Events.Display.RenderedActiveMenu += (sender, e) => this.Buttons?.Draw(e.SpriteBatch);
            helper.Events.Input.ButtonPressed += (sender, e) =>
            {
                if (e.Button == SButton.MouseLeft)
                {
                    // Scaled pixels are in the same UI coordinates as the menu position used
                    // above.
                    var cursor = e.Cursor.GetScaledScreenPixels();
                    this.Buttons?.TryClick((int)cursor.X, (int)cursor.Y);
                }
            };
        }
    }
}
