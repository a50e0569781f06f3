// Stand-in for Stardew Valley's Chest: the special type that tells a hopper.
namespace StardewValley.Objects;

public class Chest
{
    public enum SpecialChestTypes
    {
        None,
        AutoLoader
    }

    public SpecialChestTypes SpecialChestType { get; set; }
}
