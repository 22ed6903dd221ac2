/*
 * Keeps a registry of scene objects on the map and sorts them by the unit type their
 * MapUnitsRegistrator reports. Each change is broadcast as an add or remove event.
 * RegistrationUnitOnMap and UnregistrationUnitOnMap route each object to a per-type helper, which
 * updates a list or a single slot and then dispatches the matching event with the object. The
 * dispatcher is static and the lists and slots are per instance, so every instance dispatches to
 * the same subscribers.
 */
using System;
using System.Collections.Generic;
using engine.events;
using engine.unity;
using UnityEngine;


public sealed class MapUnitsController : MonoSingleton<MapUnitsController>
{
		public enum EventType
		{
				ADD_MY_PLAYER
				, ADD_MY_COMMAND_PLAYER
				, ADD_TRAINER
				, ADD_ADS
				, ADD_PIXELMON
				, ADD_LURE
				, ADD_ENEMY_PLAYER
				, ADD_GAME
				, REMOVE_MY_PLAYER
				, REMOVE_MY_COMMAND_PLAYER
				, REMOVE_TRAINER
				, REMOVE_ADS
				, REMOVE_PIXELMON
				, REMOVE_LURE
				, REMOVE_ENEMY_PLAYER
				, REMOVE_GAME
				, ENEMY_CAMERA_COMPLETE
				, ENEMY_PORTAL_APPEAR
				, ENEMY_PORTAL_DISAPPEAR
				, INIT_PIXELMON
		}

		public sealed class MapUnitsEventArgs
		{
				public GameObject Unit;
		}

		/// <summary>
		/// Static, so subscriptions are not tied to one instance of the component.
		/// </summary>
		private static BaseEvent<MapUnitsEventArgs> _dispatcher = new BaseEvent<MapUnitsEventArgs>();

		public void Subscribe(EventType eventType, Action<MapUnitsEventArgs> callback)
		{
				// Skips a callback already registered for this event, so repeated Subscribe calls
				// do not add it again.
				if (_dispatcher.Contains(callback, eventType)) return;
				_dispatcher.Subscribe(callback, eventType);
		}

		public void Unsubscribe(EventType eventType, Action<MapUnitsEventArgs> callback)
		{
				// Unsubscribing a callback that was never added does nothing.
				if (!_dispatcher.Contains(callback, eventType)) return;
				_dispatcher.Unsubscribe(callback, eventType);
		}

		public void Dispatch(EventType eventType, MapUnitsEventArgs args = null)
		{
				// Subscribers always get a non-null args object; when the caller passes none, its
				// Unit is null.
				args = args == null ? new MapUnitsEventArgs() : args;
				_dispatcher.Dispatch(args, eventType);
		}

		/// <summary>
		/// Single slot that is also kept in ListMyCommandPlayers while it is set.
		/// </summary>
		public Transform MyPlayer; // my main player
		public Transform EnemyPlayer;
		/// <summary>
		/// Holds the main player and MY_COMMAND_PLAYER units, so its count includes the main
		/// player.
		/// </summary>
		public List<Transform> ListMyCommandPlayers = new List<Transform>();
		/// <summary>
		/// Filled by TRAINER units; ENEMY_PLAYER units go to the EnemyPlayer slot instead.
		/// </summary>
		public List<Transform> ListEnemyCommandPlayers = new List<Transform>();
		public List<Transform> ListAds = new List<Transform>();
		public List<Transform> ListPixelmon = new List<Transform>();
		public List<Transform> ListLures = new List<Transform>();
		public List<Transform> ListGame = new List<Transform>();

		private MapUnitsEventArgs _cacheEventArgument = new MapUnitsEventArgs();

		/// <summary>
		/// Objects that are null or lack MapUnitsRegistrator are ignored. Unit types without a case
		/// here do nothing; INIT_PIXELMON (a creature placed) and the portal events are dispatched by
		/// their owners.
		/// </summary>
		public void RegistrationUnitOnMap(GameObject value)
		{
				if (value == null) return; // не объект на карте

				// A MapUnitsRegistrator component on the object is what marks it as a map unit and
				// names its type.
				MapUnitsRegistrator mapRegistrator = value.GetComponent<MapUnitsRegistrator>();
				if (mapRegistrator == null) return; // не объект на карте

				switch (mapRegistrator.UnitType)
				{
						case MapUnitsType.MY_PLAYER: // главный игрок
								AddMyPlayer(value.gameObject);
								break;
						case MapUnitsType.MY_COMMAND_PLAYER: // игроки из моей группы (только для спортивных залов)
								AddMyCommandPlayer(value.gameObject);
								break;
						case MapUnitsType.TRAINER: // тренеры из центра/бара
								AddTrainer(value.gameObject);
								break;
						case MapUnitsType.GOLD_BARS_GAME: // игра на бабки
								AddGame(value.gameObject);
								break;
						case MapUnitsType.ADS: // рекламный щит
								AddAds(value.gameObject);
								break;
						case MapUnitsType.PIXELMON: // покемон
								AddPixelMon(value.gameObject);
								break;
						case MapUnitsType.LURE: // наживка
								AddLure(value.gameObject);
								break;
						case MapUnitsType.ENEMY_PLAYER: // вражеский игрок
								AddEnemyPlayer(value.gameObject);
								break;
				}
		}

		/// <summary>
		/// Mirrors RegistrationUnitOnMap; the main player and the enemy player are removed only when
		/// value is the stored one.
		/// </summary>
		public void UnregistrationUnitOnMap(GameObject value)
		{
				if (value == null) return; // не объект на карте

				MapUnitsRegistrator mapRegistrator = value.GetComponent<MapUnitsRegistrator>();
				if (mapRegistrator == null) return; // не объект на карте

				switch (mapRegistrator.UnitType)
				{
						case MapUnitsType.MY_PLAYER: // главный игрок
								if (MyPlayer == value.transform) RemoveMyPlayer();
								break;
						case MapUnitsType.MY_COMMAND_PLAYER: // игроки из моей группы (только для спортивных залов)
								RemoveMyCommandPlayer(value.gameObject);
								break;
						case MapUnitsType.TRAINER: // тренеры из центра/бара
								RemoveTrainer(value.gameObject);
								break;
						case MapUnitsType.GOLD_BARS_GAME: // игра на бабки
								RemoveGame(value.gameObject);
								break;
						case MapUnitsType.ADS: // рекламный щит
								RemoveAds(value.gameObject);
								break;
						case MapUnitsType.PIXELMON: // покемон
								RemovePixelMon(value.gameObject);
								break;
						case MapUnitsType.LURE: // наживка
								RemoveLure(value.gameObject);
								break;
						case MapUnitsType.ENEMY_PLAYER: // вражеский игрок
								RemoveEnemyPlayer(value.gameObject);
								break;
				}
		}

		private void AddMyPlayer(GameObject value)
		{
				// Keeps the first main player: while the slot is filled, another MY_PLAYER
				// registration is ignored and raises no event.
				if (MyPlayer != null) return;
				MyPlayer = value.transform;
				// The main player counts as a member of its own group, so it goes into the group
				// list as well as the slot.
				ListMyCommandPlayers.Add(value.transform);
				_dispatcher.Dispatch(new MapUnitsEventArgs { Unit = value }, EventType.ADD_MY_PLAYER);
		}

		private void RemoveMyPlayer()
		{
				if (MyPlayer == null) return;
				// The main player leaves the group list before the event, so REMOVE_MY_PLAYER
				// handlers already see the list without it.
				ListMyCommandPlayers.Remove(MyPlayer);
				_dispatcher.Dispatch(new MapUnitsEventArgs { Unit = MyPlayer.gameObject }, EventType.REMOVE_MY_PLAYER);
				// Cleared only after dispatch, so handlers can still read MyPlayer during
				// REMOVE_MY_PLAYER.
				MyPlayer = null;
		}

		private void AddMyCommandPlayer(GameObject value)
		{
				// No duplicate check: registering the same object twice adds two entries, and each
				// remove takes out only one.
				ListMyCommandPlayers.Add(value.transform);
				_dispatcher.Dispatch(new MapUnitsEventArgs { Unit = value }, EventType.ADD_MY_COMMAND_PLAYER);
		}

		private void RemoveMyCommandPlayer(GameObject value)
		{
				// The REMOVE event is dispatched even when the transform was not in the list.
				ListMyCommandPlayers.Remove(value.transform);
				_dispatcher.Dispatch(new MapUnitsEventArgs { Unit = value }, EventType.REMOVE_MY_COMMAND_PLAYER);
		}

		private void AddTrainer(GameObject value)
		{
				ListEnemyCommandPlayers.Add(value.transform);
				_dispatcher.Dispatch(new MapUnitsEventArgs { Unit = value }, EventType.ADD_TRAINER);
		}

		private void RemoveTrainer(GameObject value)
		{
				ListEnemyCommandPlayers.Remove(value.transform);
				_dispatcher.Dispatch(new MapUnitsEventArgs { Unit = value }, EventType.REMOVE_TRAINER);
		}

		private void AddGame(GameObject value)
		{
				ListGame.Add(value.transform);
				_dispatcher.Dispatch(new MapUnitsEventArgs { Unit = value }, EventType.ADD_GAME);
		}

		private void RemoveGame(GameObject value)
		{
				ListGame.Remove(value.transform);
				_dispatcher.Dispatch(new MapUnitsEventArgs { Unit = value }, EventType.REMOVE_GAME);
		}

		private void AddAds(GameObject value)
		{
				ListAds.Add(value.transform);
				_dispatcher.Dispatch(new MapUnitsEventArgs { Unit = value }, EventType.ADD_ADS);
		}

		private void RemoveAds(GameObject value)
		{
				ListAds.Remove(value.transform);
				_dispatcher.Dispatch(new MapUnitsEventArgs { Unit = value }, EventType.REMOVE_ADS);
		}

		private void AddPixelMon(GameObject value)
		{
				// Same pattern as the other list types: append the transform, then notify with the
				// added object.
				ListPixelmon.Add(value.transform);
				_dispatcher.Dispatch(new MapUnitsEventArgs { Unit = value }, EventType.ADD_PIXELMON);
		}

		private void RemovePixelMon(GameObject value)
		{
				// Removal is by Transform reference; an object that was never registered still
				// produces REMOVE_PIXELMON.
				ListPixelmon.Remove(value.transform);
				_dispatcher.Dispatch(new MapUnitsEventArgs { Unit = value }, EventType.REMOVE_PIXELMON);
		}

		private void AddLure(GameObject value)
		{
				ListLures.Add(value.transform);
				_dispatcher.Dispatch(new MapUnitsEventArgs { Unit = value }, EventType.ADD_LURE);
		}

		private void RemoveLure(GameObject value)
		{
				ListLures.Remove(value.transform);
				_dispatcher.Dispatch(new MapUnitsEventArgs { Unit = value }, EventType.REMOVE_LURE);
		}

		private void AddEnemyPlayer(GameObject value)
		{
				// Like the main player, only the first enemy player is kept until it is removed.
				if (EnemyPlayer != null) return;
				EnemyPlayer = value.transform;
				_dispatcher.Dispatch(new MapUnitsEventArgs { Unit = value }, EventType.ADD_ENEMY_PLAYER);
		}

		/// <summary>
		/// Clears the stored enemy player when value is that one; others were never stored.
		/// </summary>
		private void RemoveEnemyPlayer(GameObject value)
		{
				if (EnemyPlayer == null || EnemyPlayer != value.transform) return;
				// Dispatched before the slot is cleared, so handlers still see EnemyPlayer set.
				_dispatcher.Dispatch(new MapUnitsEventArgs { Unit = EnemyPlayer.gameObject }, EventType.REMOVE_ENEMY_PLAYER);
				EnemyPlayer = null;
		}
}
