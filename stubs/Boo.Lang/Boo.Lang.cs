// Replacement for Boo.Lang (Boo's runtime library): small working version written from the game's calls.
using System;
using System.Collections;
using System.Collections.Generic;

namespace Boo.Lang
{
	// Boo's hash literal type: a plain Hashtable.
	[Serializable]
	public class Hash : Hashtable
	{
		public Hash()
		{
		}
	}

	// A value that can be called like a function (Boo callables).
	public interface ICallable
	{
		object Call(object[] args);
	}

	// Marks a member whose values are used with late binding.
	[AttributeUsage(AttributeTargets.All)]
	public class DuckTypedAttribute : Attribute
	{
	}

	// Base of the classes the Boo compiler makes for generator methods.
	[Serializable]
	public abstract class GenericGenerator<T> : IEnumerable<T>
	{
		public abstract IEnumerator<T> GetEnumerator();

		IEnumerator IEnumerable.GetEnumerator()
		{
			return GetEnumerator();
		}
	}

	// Base of a generator's state machine: MoveNext switches on _state and calls Yield
	// (value produced, go on) or YieldDefault (finished).
	[Serializable]
	public abstract class GenericGeneratorEnumerator<T> : IEnumerator<T>
	{
		protected T _current;
		protected int _state;

		public T Current
		{
			get { return _current; }
		}

		object IEnumerator.Current
		{
			get { return _current; }
		}

		public abstract bool MoveNext();

		public void Reset()
		{
			throw new NotSupportedException("A generator cannot be reset.");
		}

		public void Dispose()
		{
		}

		protected bool Yield(int state, T value)
		{
			_state = state;
			_current = value;
			return true;
		}

		protected bool YieldDefault(int state)
		{
			_state = state;
			_current = default(T);
			return true;
		}
	}
}
