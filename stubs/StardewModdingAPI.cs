// Stand-in for SMAPI: the API that the mod calls, and a loader that starts and drives it as SMAPI does.
using System;
using System.IO;
using System.Reflection;
using System.Text.Json;
using Microsoft.Xna.Framework;
using Microsoft.Xna.Framework.Graphics;
using Microsoft.Xna.Framework.Input;
using StardewModdingAPI.Events;
using StardewValley;
using StardewValley.Menus;
using StardewValley.Objects;

namespace StardewModdingAPI;

public enum LogLevel
{
    Warn
}

public enum SButton
{
    MouseLeft
}

public interface IMonitor
{
    void Log(string message, LogLevel level);
}

public interface IModHelper
{
    IModContentHelper ModContent { get; }
    IModEvents Events { get; }
}

public interface IModContentHelper
{
    T Load<T>(string relativePath);
}

public interface ICursorPosition
{
    Vector2 GetScaledScreenPixels();
}

public abstract class Mod
{
    public IModHelper Helper { get; internal set; }
    public IMonitor Monitor { get; internal set; }

    public abstract void Entry(IModHelper helper);
}

public sealed record ModHelper(string Folder) : IModHelper, IModContentHelper, IModEvents, IDisplayEvents, IInputEvents, IMonitor
{
    public event EventHandler<MenuChangedEventArgs> MenuChanged;
    public event EventHandler<RenderedActiveMenuEventArgs> RenderedActiveMenu;
    public event EventHandler<ButtonPressedEventArgs> ButtonPressed;

    public IModContentHelper ModContent => this;
    public IModEvents Events => this;
    public IDisplayEvents Display => this;
    public IInputEvents Input => this;

    /// <summary>
    /// Every path is read as a texture file here, while SMAPI's content helper also loads other
    /// asset types.
    /// </summary>
    public T Load<T>(string relativePath) => (T)(object)Texture2D.FromFile(Game1.graphics.GraphicsDevice, Path.Combine(this.Folder, relativePath));

    public void Raise(MenuChangedEventArgs e) => this.MenuChanged?.Invoke(this, e);
    public void Raise(RenderedActiveMenuEventArgs e) => this.RenderedActiveMenu?.Invoke(this, e);
    public void Raise(ButtonPressedEventArgs e) => this.ButtonPressed?.Invoke(this, e);

    public void Log(string message, LogLevel level) => Console.WriteLine($"[{level}] {message}");
}

public sealed class Program : Game1
{
    private ModHelper helper;
    private SpriteBatch spriteBatch;
    private ButtonState mouseLeft;

    public static void Main()
    {
        new Program().Run();
    }

    public static Mod LoadMod(string folder)
    {
        var manifest = JsonDocument.Parse(File.ReadAllText(Path.Combine(folder, "manifest.json"))).RootElement;
        var assembly = Assembly.LoadFrom(Path.Combine(folder, manifest.GetProperty("EntryDll").GetString()));
        // Unlike SMAPI, this loader checks no manifest fields and takes the first Mod subclass
        // without requiring exactly one.
        var mod = (Mod)Activator.CreateInstance(Array.Find(assembly.GetTypes(), type => type.IsSubclassOf(typeof(Mod))));
        var helper = new ModHelper(folder);
        mod.Helper = helper;
        mod.Monitor = helper;
        mod.Entry(helper);
        return mod;
    }

    protected override void LoadContent()
    {
        base.LoadContent();
        this.IsMouseVisible = true;
        this.spriteBatch = new SpriteBatch(this.GraphicsDevice);
        this.helper = (ModHelper)LoadMod(Environment.GetCommandLineArgs()[1]).Helper;
        // The player opening a hopper, in a stand-in with no world.
        var hopper = new Chest { SpecialChestType = Chest.SpecialChestTypes.AutoLoader };
        this.helper.Raise(new MenuChangedEventArgs(new ItemGrabMenu { context = hopper, xPositionOnScreen = 272, yPositionOnScreen = 200 }));
    }

    protected override void Update(GameTime gameTime)
    {
        var mouse = Mouse.GetState();
        if (mouse.LeftButton == ButtonState.Pressed && this.mouseLeft == ButtonState.Released)
        {
            // Only left-button presses are raised here, while SMAPI raises ButtonPressed for every
            // button.
            this.helper.Raise(new ButtonPressedEventArgs(SButton.MouseLeft, new Vector2(mouse.X, mouse.Y)));
        }
        this.mouseLeft = mouse.LeftButton;
    }

    protected override void Draw(GameTime gameTime)
    {
        this.GraphicsDevice.Clear(Color.CornflowerBlue);
        this.spriteBatch.Begin();
        // This is raised every frame, while SMAPI raises RenderedActiveMenu only while a menu is
        // open.
        this.helper.Raise(new RenderedActiveMenuEventArgs(this.spriteBatch));
        this.spriteBatch.End();
    }
}
