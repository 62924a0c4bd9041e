/*
 * Declares a TweenManager singleton with no members of its own.
 */
using UnityEngine;
using ELDETEC.Unity;

namespace ELDETEC.Tween
{
	public class TweenManager : SingletonMonoBehaviour<TweenManager> {
	}
}
