/*
 * Public static, writable names for resource groups: character, UI, item, map and font.
 */
using UnityEngine;

public class ResourcePath  {

    public static string chacacter = "character";
    public static string ui = "UI";
    public static string item = "Item";
    public static string map = "Map";
    public static string font = "Font";


}
