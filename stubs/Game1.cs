// Stand-in for Stardew Valley's Game1: a MonoGame window with blank art and no audio.
using System;
using System.Collections.Generic;
using Microsoft.Xna.Framework;
using Microsoft.Xna.Framework.Graphics;

namespace StardewValley;

public class Game1 : Game
{
    public static GraphicsDeviceManager graphics;
    public static Texture2D mouseCursors;
    public static SpriteFont dialogueFont;

    public Game1()
    {
        graphics = new GraphicsDeviceManager(this);
    }

    public static void playSound(string cueName)
    {
        Console.WriteLine("playSound: " + cueName);
    }

    protected override void LoadContent()
    {
        var white = new Color[441 * 448];
        Array.Fill(white, Color.White);
        mouseCursors = new Texture2D(this.GraphicsDevice, 441, 448);
        mouseCursors.SetData(white);
        // One glyph, a plain box cut from the white sheet, stands for every character.
        var box = new List<Rectangle> { new Rectangle(0, 0, 20, 32) };
        dialogueFont = new SpriteFont(mouseCursors, box, box, new List<char> { '□' }, 32, 0f, new List<Vector3> { new Vector3(0, 20, 0) }, '□');
    }
}
