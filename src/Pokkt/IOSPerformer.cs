/*
 * Implements IPerformer so that every call fails at once: each of its four methods throws
 * InvalidOperationException, and the class keeps no state.
 */
using System;

namespace Pokkt
{
    public class IOSPerformer : IPerformer
    {
        
        public IOSPerformer ()
        {
        }
        public void NotifyNative (string operation, string param)
        {
			throw new System.InvalidOperationException("Method not implemented!");
        }
        public bool IsVideoAvailable ()
        {
			throw new System.InvalidOperationException("Method not implemented!");
        }
		public float GetVideoVC()
		{
			throw new System.InvalidOperationException("Method not implemented!");
		}
		public string GetPokktSDKVersion ()
		{
			throw new System.InvalidOperationException("Method not implemented!");
		}
    }
}
