// Stand-in for the Stardew Valley menus that the mod reads.
using Microsoft.Xna.Framework;
using Microsoft.Xna.Framework.Graphics;

namespace StardewValley.Menus;

public class ClickableComponent
{
    public Rectangle bounds;
    public string name;
    public int myID;

    public ClickableComponent(Rectangle bounds, string name)
    {
        this.bounds = bounds;
        this.name = name;
    }
}

public class ClickableTextureComponent : ClickableComponent
{
    /// <summary>
    /// Unlike Stardew Valley's, this stub discards texture, source rectangle and scale.
    /// </summary>
    public ClickableTextureComponent(Rectangle bounds, Texture2D texture, Rectangle sourceRect, float scale)
        : base(bounds, null)
    {
    }
}

public abstract class IClickableMenu
{
    public int xPositionOnScreen;
    public int yPositionOnScreen;
}

public class ItemGrabMenu : IClickableMenu
{
    public object context;
}
