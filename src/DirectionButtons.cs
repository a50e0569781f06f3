/*
 * Shows a horizontal row of four clickable buttons for Up, Down, Left and Right and tracks which
 * one is selected. Two static fields are shared by every instance: the logger and the optional
 * custom sprite sheet. Call SetMonitor before LoadCustomSprite so a load failure can be logged,
 * and call LoadCustomSprite before drawing. Until a sheet loads, Draw uses vanilla cursor sprites
 * with arrow glyphs. TryClick hit-tests a point to change the selection, and GetSelectedDirection
 * and SetSelectedDirection convert between the index and the direction name.
 */
using System;
using System.Collections.Generic;
using Microsoft.Xna.Framework;
using Microsoft.Xna.Framework.Graphics;
using StardewModdingAPI;
using StardewValley;
using StardewValley.Menus;

namespace RotatableHoppers
{
    internal sealed class DirectionButtons : ClickableComponent
    {
        public List<string> Directions { get; }
        public List<ClickableTextureComponent> Buttons { get; }
        public int SelectedIndex { get; set; }

        /// <summary>
        /// Stays null until SetMonitor runs; while it is null, sprite load failures are not logged.
        /// </summary>
        private static IMonitor? Monitor;
        /// <summary>
        /// Draw checks this every frame, so a successful load switches all instances to the custom
        /// sheet at once.
        /// </summary>
        private static Texture2D? customSprite;

        // Icon size can be adjusted here
        private const int ICON_SIZE = 64;
        
        // Custom sprite sheet configuration: if customSprite is null, use fallback
        private const bool USE_CUSTOM_SPRITE = true;

        private readonly Rectangle buttonSource = new Rectangle(384, 396, 15, 15);
        private readonly Rectangle selectedButtonSource = new Rectangle(432, 439, 9, 9);

        /// <summary>
        /// The overall width of 256 equals four buttons of ICON_SIZE. For example, x = 100 puts
        /// Left, at index 2, at 228 to 292.
        /// </summary>
        public DirectionButtons(int x, int y)
            : base(new Rectangle(x, y, 256, ICON_SIZE), "DirectionButtons")
        {
            Directions = new List<string> { "Up", "Down", "Left", "Right" };
            Buttons = new List<ClickableTextureComponent>();

            for (int i = 0; i < Directions.Count; i++)
            {
                var bounds = new Rectangle(x + i * ICON_SIZE, y, ICON_SIZE, ICON_SIZE);
                // IDs run from 9000 to 9003 in list order, so Right gets 9003.
                var button = new ClickableTextureComponent(bounds, Game1.mouseCursors, buttonSource, 4f)
                {
                    myID = 9000 + i,
                    name = Directions[i]
                };

                Buttons.Add(button);
            }

            // Index 1 is "Down" in the Directions order above.
            SelectedIndex = 1; // default down
        }

        public void Draw(SpriteBatch b)
        {
            for (int i = 0; i < Buttons.Count; i++)
            {
                var button = Buttons[i];
                bool isSelected = i == this.SelectedIndex;

                if (customSprite != null)
                {
                    // Use custom sprite sheet: top row selected, bottom row unselected
                    int spriteX = i * ICON_SIZE;
                    int spriteY = isSelected ? 0 : ICON_SIZE;
                    // Column i picks the direction, and the row is 0 when selected or 64
                    // otherwise. For example, an unselected Left reads (128, 64, 64, 64).
                    var sourceRect = new Rectangle(spriteX, spriteY, ICON_SIZE, ICON_SIZE);
                    b.Draw(customSprite, button.bounds, sourceRect, Microsoft.Xna.Framework.Color.White, 0f, Vector2.Zero, SpriteEffects.None, 0f);
                }
                else
                {
                    // Fallback to vanilla button rendering
                    Rectangle sourceRect = isSelected ? selectedButtonSource : buttonSource;
                    Microsoft.Xna.Framework.Color tint = isSelected ? Microsoft.Xna.Framework.Color.White : Microsoft.Xna.Framework.Color.Gray;
                    b.Draw(Game1.mouseCursors, button.bounds, sourceRect, tint, 0f, Vector2.Zero, SpriteEffects.None, 0f);
                    
                    // Draw a centered direction indicator so buttons are distinguishable
                    DrawDirectionIndicator(b, Directions[i], button.bounds, isSelected);
                }
            }
        }

        private void DrawDirectionIndicator(SpriteBatch b, string direction, Rectangle buttonBounds, bool isSelected)
        {
            string symbol = direction switch
            {
                "Up" => "↑",
                "Down" => "↓",
                "Left" => "←",
                "Right" => "→",
                _ => "?"
            };

            // The colour is inverted against the tint, giving black text on the white selected
            // button and white text on the gray unselected ones.
            var color = isSelected ? Microsoft.Xna.Framework.Color.Black : Microsoft.Xna.Framework.Color.White;
            var font = Game1.dialogueFont;
            var size = font.MeasureString(symbol);
            // Centres the glyph's measured size in the button. For a 64-pixel button at x = 228
            // and a glyph 20 wide, X is 228 + 32 - 10 = 250.
            var pos = new Vector2(
                buttonBounds.X + buttonBounds.Width / 2f - size.X / 2f,
                buttonBounds.Y + buttonBounds.Height / 2f - size.Y / 2f
            );

            b.DrawString(font, symbol, pos, color);
        }

        // Allow the mod entry to provide a monitor for logging
        public static void SetMonitor(IMonitor monitor)
        {
            Monitor = monitor;
        }

        /// <summary>
        /// The first button containing the point wins, and the buttons do not overlap. A miss
        /// returns false, plays no sound and leaves the selection unchanged.
        /// </summary>
        public bool TryClick(int x, int y)
        {
            for (int i = 0; i < Buttons.Count; i++)
            {
                var bounds = Buttons[i].bounds;
                if (bounds.Contains(x, y))
                {
                    SelectedIndex = i;
                    Game1.playSound("drumkit6");
                    return true;
                }
            }
            return false;
        }

        public string GetSelectedDirection()
        {
            return Directions[SelectedIndex];
        }

        /// <summary>
        /// The name must match an entry exactly. An unknown name is ignored and keeps the current
        /// selection.
        /// </summary>
        public void SetSelectedDirection(string direction)
        {
            int index = Directions.IndexOf(direction);
            if (index >= 0)
            {
                SelectedIndex = index;
            }
        }

        // Load custom sprite sheet if enabled
        public static void LoadCustomSprite(IModHelper helper)
        {
            if (!USE_CUSTOM_SPRITE) return;

            try
            {
                string assetPath = "assets/udlr.png";
                // Loads relative to the mod's own folder. Any exception leaves the sprite null, so
                // Draw keeps the fallback.
                customSprite = helper.ModContent.Load<Texture2D>(assetPath);
            }
            catch (Exception ex)
            {
                customSprite = null;
                Monitor?.Log("Failed to load custom direction sprite, using fallback: " + ex.Message, LogLevel.Warn);
            }
        }
    }
}
