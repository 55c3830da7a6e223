/*
 * Declares a MachineBase subtype with no members of its own, so all its behaviour comes from
 * MachineBase.
 */
using Cytetra;
using UnityEngine;

public class ToiletMachine : MachineBase
{

}
