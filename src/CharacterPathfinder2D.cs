using System;
using MoreMountains.Feedbacks;
using MoreMountains.Tools;
using MoreMountains.TopDownEngine;
using UnityEngine;


namespace RenraTro.SurvivalEndlessGame
{
	/// <summary>
	/// Moves a character along NavMesh path corners toward Target, feeding the x and y of the
	/// direction into CharacterMovement.
	/// </summary>
	[MMHiddenProperties("AbilityStartFeedbacks", "AbilityStopFeedbacks")]
	[AddComponentMenu("TopDown Engine/Character/Abilities/Character Pathfinder 2D")]
	public class CharacterPathfinder2D : CharacterAbility
	{
		[Header("PathfindingTarget")]
		/// the target the character should pathfind to
		[Tooltip("the target the character should pathfind to")]
		public Transform Target;

		[Header("Debug")]
		/// whether or not we should draw a debug line to show the current path of the character
		[Tooltip("whether or not we should draw a debug line to show the current path of the character")]
		public bool DebugDrawPath;

		/// the distance to waypoint at which the movement is considered complete
		[Tooltip("the distance to waypoint at which the movement is considered complete")]
		public float DistanceToWaypointThreshold = 1f;
		/// if the target point can't be reached, the distance threshold around that point in which to look for an alternative end point
		[Tooltip("if the target point can't be reached, the distance threshold around that point in which to look for an alternative end point")]
		public float ClosestPointThreshold = 3f;
		/// the current path
		[MMReadOnly]
		[Tooltip("the current path")]
		public UnityEngine.AI.NavMeshPath AgentPath;

		/// a list of waypoints the character will go through
		[MMReadOnly]
		[Tooltip("a list of waypoints the character will go through")]
		public Vector3[] Waypoints;
		/// the index of the next waypoint
		[MMReadOnly]
		[Tooltip("the index of the next waypoint")]
		public int NextWaypointIndex;
		/// the direction of the next waypoint
		[MMReadOnly]
		[Tooltip("the direction of the next waypoint")]
		public Vector3 NextWaypointDirection;
		/// the distance to the next waypoint
		[MMReadOnly]
		[Tooltip("the distance to the next waypoint")]
		public float DistanceToNextWaypoint;

		/// <summary>
		/// Number of valid corners in Waypoints; the array can be longer.
		/// </summary>
		protected int _waypoints;
		protected Vector3 _direction;
		[SerializeField][MMReadOnly] protected Vector2 _newMovement;
		protected Vector3 _lastValidTargetPosition;
		protected Vector3 _closestNavmeshPosition;
		protected UnityEngine.AI.NavMeshHit _navMeshHit;
		protected bool _pathFound;

		/// <summary>
		/// Raised with the next waypoint index, the corner count and the distance to that waypoint;
		/// the index is -1 once the last corner is reached.
		/// </summary>
		public event Action<int, int, float> OnPathProgress;
		/// <summary>
		/// On Initialization, we prepare our path
		/// </summary>
		protected override void Initialization()
		{
			base.Initialization();
			AgentPath = new UnityEngine.AI.NavMeshPath();
			_lastValidTargetPosition = transform.position;
			// Room for 5 corners at first; DeterminePath grows the array when a path needs more.
			Array.Resize(ref Waypoints, 5);
		}

		/// <summary>
		/// Call this method to set a new destination for the character
		/// </summary>
		/// <param name="destinationTransform"></param>
		public virtual void SetNewDestination(Transform destinationTransform)
		{
			// A null destination clears Target, which stops ProcessAbility from moving the
			// character.
			if (destinationTransform == null)
			{
				Target = null;
				return;
			}
			Target = destinationTransform;
			// The path is computed here, not every frame, so a moving target needs this called
			// again.
			DeterminePath(transform.position, destinationTransform.position);
		}
		
		/// <summary>
		/// Process ability
		/// </summary>
		public override void ProcessAbility()
		{
			if (Target == null)
			{
				return;
			}
			// if the Character is dead, we do nothing and exit
			if (!AbilityAuthorized || _condition.CurrentState != CharacterStates.CharacterConditions.Normal)
			{
				return;
			}
			
			DrawDebugPath();
            DetermineNextWaypoint();
			DetermineDistanceToNextWaypoint();
			MoveController();
		}

		/// <summary>
		/// Determines the character's next move based on the path
		/// </summary>
		protected virtual void MoveController()
		{
			// Index 0 is the start corner and -1 means arrived, so both keep the character still.
			if ((Target == null) || (NextWaypointIndex <= 0))
			{
				_characterMovement.SetMovement(Vector2.zero);
				return;
			}

			_direction = (Waypoints[NextWaypointIndex] - transform.position).normalized;

			// z is dropped, so movement stays on the x-y plane.
			_newMovement.x = _direction.x;
			_newMovement.y = _direction.y;

			_characterMovement.SetMovement(_newMovement);
		}

		/// <summary>
		/// Determines the path to take given a starting position and a target position
		/// </summary>
		/// <param name="startingPosition"></param>
		/// <param name="targetPosition"></param>
		protected virtual void DeterminePath(Vector3 startingPosition, Vector3 targetPosition)
		{
			NextWaypointIndex = 0;

			_closestNavmeshPosition = targetPosition;
			// Snaps the target to the nearest NavMesh point within ClosestPointThreshold, across
			// all areas; if none is found the raw position is used.
			if (UnityEngine.AI.NavMesh.SamplePosition(targetPosition, out _navMeshHit, ClosestPointThreshold, -1))
			{
				_closestNavmeshPosition = _navMeshHit.position;
			}

			_pathFound = UnityEngine.AI.NavMesh.CalculatePath(startingPosition, _closestNavmeshPosition, -1, AgentPath);
			if (_pathFound)
			{
				_lastValidTargetPosition = _closestNavmeshPosition;
			}
			else
			{
				// Without a path, retry from the start snapped to the NavMesh toward the last
				// target that did give a path, at first the character's own position.
				Vector3 startingNavmeshPosition = startingPosition;
				if (UnityEngine.AI.NavMesh.SamplePosition(startingPosition, out _navMeshHit, ClosestPointThreshold, -1))
				{
					startingNavmeshPosition = _navMeshHit.position;
				}

				UnityEngine.AI.NavMesh.CalculatePath(startingNavmeshPosition, _lastValidTargetPosition, -1, AgentPath);
			}

			// At most Waypoints.Length corners are filled, so while the array comes back full it
			// grows by five and the corners are read again; e.g. 5 of 5 filled grows it to 10.
			_waypoints = AgentPath.GetCornersNonAlloc(Waypoints);
			while (_waypoints >= Waypoints.Length)
			{
				Array.Resize(ref Waypoints, _waypoints + 5);
				_waypoints = AgentPath.GetCornersNonAlloc(Waypoints);
			}

			// Corner 0 is the start position, so movement begins at corner 1; with fewer than 2
			// corners the index stays 0 and the character stays still.
			if (_waypoints >= 2)
			{
				NextWaypointIndex = 1;
			}
			
			OnPathProgress?.Invoke(NextWaypointIndex, _waypoints, Vector3.Distance(transform.position, Waypoints[NextWaypointIndex]));
		}

		/// <summary>
		/// Determines the next waypoint to go to, based on the current state
		/// </summary>
		protected virtual void DetermineNextWaypoint()
		{
			if (_waypoints <= 0)
			{
				return;
			}

			// -1 means the path is finished.
			if (NextWaypointIndex < 0)
			{
				return;
			}

			var currentDistanceToWaypoint = Vector3.Distance(transform.position, Waypoints[NextWaypointIndex]);
			// we check if we've reached our next waypoint. If we have, we update our index
			if (currentDistanceToWaypoint <= DistanceToWaypointThreshold)
			{
				// After the last corner the index becomes -1, which stops movement until a new
				// path is set.
				if (NextWaypointIndex + 1 < _waypoints)
				{
					NextWaypointIndex++;
				}
				else
				{
					NextWaypointIndex = -1;
				}
                OnPathProgress?.Invoke(NextWaypointIndex, _waypoints, currentDistanceToWaypoint);
            }
		}

		protected virtual void DetermineDistanceToNextWaypoint()
		{
			if (NextWaypointIndex <= 0)
			{
				DistanceToNextWaypoint = 0f;
				return;
			}
			DistanceToNextWaypoint = Vector3.Distance(transform.position, Waypoints[NextWaypointIndex]);
		}

		/// <summary>
		/// Draws the path we're currently taking
		/// </summary>
		protected virtual void DrawDebugPath()
		{
			if (DebugDrawPath)
			{
				// In debug mode a missing path is computed here so it can be drawn.
				if ((_waypoints <= 0) && (Target != null))
				{
					DeterminePath(transform.position, Target.position);
				}

				for (int i = 0; i < _waypoints - 1; i++)
				{
					Debug.DrawLine(Waypoints[i], Waypoints[i + 1], Color.red);
				}

				Debug.DrawRay(transform.position, _newMovement * 2, Color.blue);
			}
		}
	}
}
