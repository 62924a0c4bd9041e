using UnityEngine;

namespace ELDETEC.Unity
{
	/// <summary>
	/// One live T at a time; a second one that wakes while the first lives removes itself.
	/// </summary>
	public class SingletonMonoBehaviour<T> : MonoBehaviour where T : MonoBehaviour
	{
		private static T instance;

		// Looked up in the scene when the object has not woken yet.
		public static T Instance {
			get {
				if(instance == null) {
					instance = FindObjectOfType<T>();
				}
				return instance;
			}
		}

		protected virtual void Awake()
		{
			if(Instance != this) {
				Destroy(gameObject);
			}
		}
	}
}
