// Stand-in for SMAPI's events: the three that the mod handles, with their arguments.
using System;
using Microsoft.Xna.Framework;
using Microsoft.Xna.Framework.Graphics;
using StardewValley.Menus;

namespace StardewModdingAPI.Events;

public interface IModEvents
{
    IDisplayEvents Display { get; }
    IInputEvents Input { get; }
}

public interface IDisplayEvents
{
    event EventHandler<MenuChangedEventArgs> MenuChanged;
    event EventHandler<RenderedActiveMenuEventArgs> RenderedActiveMenu;
}

public interface IInputEvents
{
    event EventHandler<ButtonPressedEventArgs> ButtonPressed;
}

public sealed record MenuChangedEventArgs(IClickableMenu NewMenu);

public sealed record RenderedActiveMenuEventArgs(SpriteBatch SpriteBatch);

// At the stand-in's UI scale of 1, scaled pixels are screen pixels.
public sealed record ButtonPressedEventArgs(SButton Button, Vector2 ScreenPixels) : ICursorPosition
{
    public ICursorPosition Cursor => this;

    public Vector2 GetScaledScreenPixels() => this.ScreenPixels;
}
