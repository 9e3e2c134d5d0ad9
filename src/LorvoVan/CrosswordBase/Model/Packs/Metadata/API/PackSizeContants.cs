/*
 * String constants for five square pack sizes written as NxN text, from 5x5 up to 15x15.
 */
namespace LorvoVan.CrosswordBase.Model.Packs.Metadata.API
{
    public static class PackSizeContants
    {
        public const string Size_5x5 = "5x5";
        public const string Size_7x7 = "7x7";
        public const string Size_9x9 = "9x9";
        public const string Size_13x13 = "13x13";
        public const string Size_15x15 = "15x15";

    }
}
