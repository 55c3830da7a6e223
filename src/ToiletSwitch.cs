/*
 * A WallSwitch subtype with no members, so it behaves exactly like a WallSwitch.
 */
using UnityEngine;

public class ToiletSwitch : WallSwitch
{

}
