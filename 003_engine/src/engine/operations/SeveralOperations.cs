/*
 * Runs a list of operations one after another. Execute hands the head of the list to
 * OperationsManager and waits for its Complete status, and OperationComplete then removes that
 * head and runs Execute again for the next, until the list is empty and this operation completes.
 */
using System;
using System.Collections.Generic;

namespace engine.operations
{
	public class SeveralOperations : Operation
	{
		bool				  _isCancel;
		List<Operation>		 _operations;

		public SeveralOperations(params Operation[] operations)
		{
			if (operations.Length > 0)
				_operations = new List<Operation>(operations);
			else 
				_operations = new List<Operation>();
		}

		/// <summary>
		/// Setting Cancel cancels only the running head. On its next completion the remaining list
		/// is cleared, so no later operation starts.
		/// </summary>
		public override bool Cancel
		{
			get { return _isCancel; }
			set
			{
				_isCancel = value;
				if (_isCancel && _operations.Count > 0)
					_operations[0].Cancel = true;
			}
		}

		/// <summary>
		/// Wraps a plain delegate in an ActionOperation so it takes its turn in the sequence.
		/// </summary>
		public void Add(Action method)
		{
			Add(new ActionOperation(method));
		}

		public void Add(Operation operation)
		{
			_operations.Add(operation);
		}
		protected override void Execute()
		{
			// With nothing queued, the sequence completes at once through the same path used after
			// each step.
			if (_operations.Count == 0)
			{
				OperationComplete();
				return;
			}

			var operation = _operations[0];

			// Only the Complete status moves the sequence on, so a head that never completes holds
			// back the rest.
			operation.Subscribe<StatusEvent>(OperationComplete, StatusEvent.Complete);
			OperationsManager.Get.AddToNewQueue(operation);
		}

		protected void OperationComplete(Operation operation = null)
		{
			if (Cancel)
				_operations.Clear();
			
			// With A, B, C queued, A completing removes A and runs Execute for B, and C completing
			// leaves the list empty and calls Complete.
			if (_operations.Count != 0)
				_operations.RemoveAt(0);
			
			if (_operations.Count == 0)
				Complete();
			else
				Execute();
		}
	}
}
