/*
 * Declares a SimpleParticleFactory singleton with no members of its own.
 */
using UnityEngine;
using ELDETEC.Unity;

namespace ELDETEC.Graphic
{
	public class SimpleParticleFactory : SingletonMonoBehaviour<SimpleParticleFactory>
	{
	}
}
