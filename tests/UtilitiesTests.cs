/*
 * Tests the back-pointer wiring between gradient descriptions, their point lists and their
 * parents, as well as GLCamera.Clone and ReflectorReplicator. CountingCallback and GradientOwner
 * count texture release notifications, and GradientOwner also acts as a rebindable parent. Owner
 * has one field of each kind the replicator treats differently: a ChildField, a plain reference
 * and a NonSerialized one.
 */
using System;
using Xceed.Chart.GLCore;
using Xceed.Chart.Utilities;
using Xunit;

namespace GLCore.Tests
{
	public class UtilitiesTests
	{
		class CountingCallback : IAdvancedGradientCallback
		{
			public int Releases;

			public void OnReleaseAdvancedGradientTexture()
			{
				Releases++;
			}
		}

		// A parent as a chart element would be: it converts to the callback the description needs.
		class GradientOwner : IRebindableParent, IAdvancedGradientCallback
		{
			public int Releases;

			public void OnReleaseAdvancedGradientTexture()
			{
				Releases++;
			}

			/// <summary>
			/// Returns itself for any requested type, so whatever parent type is asked for, the
			/// description reaches this object's counter.
			/// </summary>
			public object ConvertTo(Type parentType)
			{
				return this;
			}

			public bool CanConvertTo(Type parentType)
			{
				return true;
			}
		}

		class Part
		{
			public float Value;
		}

		class Owner
		{
			[ChildField]
			public Part Child;
			public Part Shared;
			[NonSerialized]
			public Part Cache;
		}

		[Fact]
		public void EditingGradientPointsReleasesTheTexture()
		{
			CountingCallback callback = new CountingCallback();
			GLAdvancedGradientDescription description = new GLAdvancedGradientDescription(callback);
			// Reset after construction, so only the edits below are counted: one release each for
			// Add, the indexer set, RemoveAt and Clear.
			callback.Releases = 0;

			description.Points.Add(new GLAdvancedGradientPoint());
			description.Points[0] = new GLAdvancedGradientPoint();
			description.Points.RemoveAt(0);
			description.Points.Clear();

			Assert.Equal(4, callback.Releases);
		}

		[Fact]
		public void GradientPointsNotifyOnlyWhileBound()
		{
			GLAdvancedGradientDescription description = new GLAdvancedGradientDescription(null);
			GradientOwner owner = new GradientOwner();

			// With back-pointers cleared, the points list has no parent to notify, so the Add
			// leaves the owner's count at 0.
			description.ClearBackpointers();
			description.Points.Add(new GLAdvancedGradientPoint());
			Assert.Equal(0, owner.Releases);

			// As after deserialization: the owner rebinds the description, whose points list then
			// reports its changes again.
			description.UpdateBackpointers(owner);
			description.Points.Add(new GLAdvancedGradientPoint());
			Assert.Equal(1, owner.Releases);
		}

		[Fact]
		public void ListGivesItsParentToRebindableItems()
		{
			GLAdvancedGradientDescription parent = new GLAdvancedGradientDescription(null);
			GLAdvancedGradientDescription newParent = new GLAdvancedGradientDescription(null);
			// The list is created with its parent object and type and hands that parent to each
			// item it receives.
			RebindableArrayList list = new RebindableArrayList("", parent.GetType(), parent);
			GLInteractivityOperation operation = new GLInteractivityOperation();

			list.Add(operation);
			Assert.Same(parent, operation.GetParent());

			list.UpdateBackpointers(newParent);
			Assert.Same(newParent, operation.GetParent());

			// After clearing, items must hold no parent at all, not the last one they had.
			list.ClearBackpointers();
			Assert.Null(operation.GetParent());
		}

		[Fact]
		public void CameraCloneKeepsSerializedStateAndRebuildsTheRest()
		{
			GLCamera camera = new GLCamera();
			camera.Rotation = 30;
			camera.Elevation = 20;
			camera.Zoom = 150;
			camera.UpDirection = new GLVector(1, 0, 0);
			camera.SetParent(new GradientOwner());

			// Only the clone's rotation changes, and the original keeps 30. The clone reads
			// UpDirection Y = 1 while the original keeps X = 1, so UpDirection is not copied, and
			// neither is the parent.
			GLCamera clone = (GLCamera)camera.Clone();
			clone.Rotation = 45;

			Assert.Equal(20, clone.Elevation);
			Assert.Equal(150, clone.Zoom);
			Assert.Equal(30, camera.Rotation);
			Assert.Equal(1, clone.UpDirection.Y);
			Assert.Equal(1, camera.UpDirection.X);
			Assert.Null(clone.GetParent());
		}

		[Fact]
		public void ReplicaHasItsOwnChildFieldsAndSharesOtherReferences()
		{
			Owner owner = new Owner { Child = new Part { Value = 2 }, Shared = new Part(), Cache = new Part() };

			// The ChildField is copied as a new Part that still has Value 2. The plain reference
			// is shared, and the NonSerialized field comes back null.
			Owner replica = (Owner)new ReflectorReplicator().Replicate(owner);

			Assert.NotSame(owner.Child, replica.Child);
			Assert.Equal(2, replica.Child.Value);
			Assert.Same(owner.Shared, replica.Shared);
			Assert.Null(replica.Cache);
		}
	}
}
