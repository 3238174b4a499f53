/*
 * Prop categories grouped by hundreds. Most groups take a round value followed by their subtypes,
 * for example Tech 300 with Appliance 301 through Tool 304. Other is 0 and so the default value,
 * and Unknown is int.MaxValue.
 */
using BeauUtil;
using System;

namespace Robo
{
    /// <summary>
    /// Prop type.
    /// </summary>
    public enum PropType : int
    {
        Other = 0,

        /// <summary>
        /// Furniture is 1 rather than 100; its subtypes Chair through Wallart take 100–104.
        /// </summary>
        Furniture = 1,
        Chair = 100,
        Table = 101,
        Decoration = 102,
        Storage = 103,
        Wallart = 104,
        Plant = 200,
        Tree = 201,
        Bush = 202,
        Potted = 203,
        Ground = 204,

        Tech = 300,
        Appliance = 301,
        Electronic = 302,
        Machine = 303,
        Tool = 304,

        Misc = 400,
        Kitchenware = 401,
        Food = 402,

        Human = 500,

        Logic = 600,
        Trigger = 601,
        Waypoint = 602,
        Camera = 603,

        Environment = 700,
        Wall = 701,
        Floor = 702,
        Door = 703,
        Window = 704,

        Primitive = 800,

        Unknown = int.MaxValue
    }
}
