/*
 * Declares an EmitterRoot singleton with no members of its own.
 */
using UnityEngine;
using ELDETEC.Unity;

public class EmitterRoot : SingletonMonoBehaviour<EmitterRoot>
{
}
