using System;
using System.Collections;
using System.Reflection;
using System.Runtime.Serialization;

namespace Xceed.Chart.Utilities
{
	/// <summary>
	/// An object that owns rebindable children and hands them what they need from it.
	/// </summary>
	public interface IRebindableParent
	{
		object ConvertTo( Type parentType );
		bool CanConvertTo( Type parentType );
	}

	/// <summary>
	/// An object whose back-pointers are not serialized and must be restored from its parent after
	/// deserialization or cloning.
	/// </summary>
	public interface IRebindable
	{
		void UpdateBackpointers( IRebindableParent parent );
		void ClearBackpointers();
		void CreateNonSerializedObjects();
		IRebindableParent GetParent();
		void SetParent( IRebindableParent parent );
	}

	/// <summary>
	/// Told by a RebindableArrayList, its parent, whenever the list's contents change.
	/// </summary>
	public interface IArrayListCallback
	{
		void OnChange();
	}

	/// <summary>
	/// A list that gives its parent to the IRebindable items it holds and tells the parent, when it
	/// is an IArrayListCallback, after each change of its contents (ArrayList's Remove and AddRange
	/// go through RemoveAt and InsertRange).
	/// </summary>
	[Serializable]
	public class RebindableArrayList : ArrayList
	{
		protected Type m_ElementType;
		protected string m_Name;
		protected Type m_ParentType;

		// Restored by UpdateBackpointers after deserialization.
		[NonSerialized]
		protected IRebindableParent m_Parent;

		public RebindableArrayList( Type elementType )
		{
			m_ElementType = elementType;
		}

		public RebindableArrayList( string name, Type parentType, IRebindableParent parent )
		{
			m_Name = name;
			m_ParentType = parentType;
			m_Parent = parent;
		}

		public virtual void UpdateBackpointers( IRebindableParent parent )
		{
			m_Parent = parent;

			IRebindableParent itemParent = GetItemParent();
			for( int nIndex = 0; nIndex < Count; nIndex++ )
			{
				IRebindable item = base[nIndex] as IRebindable;

				if( item != null )
					item.UpdateBackpointers( itemParent );
			}
		}

		/// <summary>
		/// The list and its items forget their parent, so later changes notify nobody.
		/// </summary>
		public virtual void ClearBackpointers()
		{
			m_Parent = null;

			for( int nIndex = 0; nIndex < Count; nIndex++ )
			{
				IRebindable item = base[nIndex] as IRebindable;

				if( item != null )
					item.ClearBackpointers();
			}
		}

		public override object this[int index]
		{
			get
			{
				return base[index];
			}
			set
			{
				base[index] = value;
				Bind( value );
				NotifyChange();
			}
		}

		public override int Add( object value )
		{
			int nIndex = base.Add( value );
			Bind( value );
			NotifyChange();
			return nIndex;
		}

		public override void Insert( int index, object value )
		{
			base.Insert( index, value );
			Bind( value );
			NotifyChange();
		}

		public override void InsertRange( int index, ICollection c )
		{
			base.InsertRange( index, c );
			foreach( object value in c )
				Bind( value );
			NotifyChange();
		}

		public override void SetRange( int index, ICollection c )
		{
			base.SetRange( index, c );
			foreach( object value in c )
				Bind( value );
			NotifyChange();
		}

		public override void RemoveAt( int index )
		{
			base.RemoveAt( index );
			NotifyChange();
		}

		public override void RemoveRange( int index, int count )
		{
			base.RemoveRange( index, count );
			NotifyChange();
		}

		public override void Clear()
		{
			base.Clear();
			NotifyChange();
		}

		/// <summary>
		/// The parent handed to the items: the list's parent converted to the parent type given at
		/// construction, or the parent itself when no type was given.
		/// </summary>
		protected IRebindableParent GetItemParent()
		{
			if( m_Parent == null || m_ParentType == null )
				return m_Parent;

			return (IRebindableParent)m_Parent.ConvertTo( m_ParentType );
		}

		// An item that joins a list with a parent takes that parent; a list without one leaves the
		// item's parent as it is.
		private void Bind( object value )
		{
			IRebindable item = value as IRebindable;

			if( item != null && m_Parent != null )
				item.SetParent( GetItemParent() );
		}

		private void NotifyChange()
		{
			IArrayListCallback callback = m_Parent as IArrayListCallback;

			if( callback != null )
				callback.OnChange();
		}
	}

	/// <summary>
	/// Marks a field whose object belongs to its owner, so a replicated owner gets a copy of it
	/// instead of sharing it.
	/// </summary>
	[AttributeUsage( AttributeTargets.Field )]
	public class ChildFieldAttribute : Attribute
	{
	}

	/// <summary>
	/// Copies an object's serialized state: every instance field of its type and base types that is
	/// not [NonSerialized]. A [ChildField] field gets a copy of its value (Clone when the value is
	/// ICloneable, otherwise a replica); other references are shared with the source. No
	/// constructor runs, so non-serialized fields keep their default values.
	/// </summary>
	public class ReflectorReplicator
	{
		public object Replicate( object source )
		{
			if( source == null )
				return null;

			Type type = source.GetType();
			object result = FormatterServices.GetUninitializedObject( type );

			for( Type t = type; t != null; t = t.BaseType )
			{
				FieldInfo[] fields = t.GetFields( BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly );

				foreach( FieldInfo field in fields )
				{
					if( field.IsNotSerialized )
						continue;

					object value = field.GetValue( source );

					if( value != null && field.IsDefined( typeof( ChildFieldAttribute ), false ) )
					{
						ICloneable cloneable = value as ICloneable;
						value = (cloneable != null) ? cloneable.Clone() : Replicate( value );
					}

					field.SetValue( result, value );
				}
			}

			return result;
		}
	}
}
