/*
 * Marker Unity property attribute that carries no data; RobotTag applies it to its serialized id.
 */
using UnityEngine;


public class ReadOnlyAttribute : PropertyAttribute {
    public ReadOnlyAttribute() { }
}
