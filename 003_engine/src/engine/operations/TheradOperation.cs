/*
 * Base for operations that may be driven each frame through a virtual Update, and whose Complete
 * override only sets IsComplete instead of calling the base Complete.
 */
using UnityEngine;

namespace engine.operations
{
	public abstract class TheradOperation : Operation
	{
		protected TheradOperation(){}
        
        public virtual void Update(){}

        public override void Complete()
		{
			IsComplete=true;
		}
	}
}
