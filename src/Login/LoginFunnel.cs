/*
 * Records progress through the login sequence as named stages. Each public method broadcasts one
 * stage constant through a single DeviceIdentity instance and then passes the same constant to
 * Post. The login screen calls these in the order its flow reaches each step: game start in Awake,
 * the login click, login success, anti-cheat connection and validation, the version check, the
 * maintenance and user validation requests, garage validation and game-data loading. The funnel
 * keeps no state beyond that instance and does not check the order of calls itself.
 */
using UnityEngine;

namespace Login
{
	public class LoginFunnel
	{
		/// <summary>
		/// Created once in the constructor and reused for every stage broadcast.
		/// </summary>
		private DeviceIdentity _funnel;

		public LoginFunnel()
		{
			_funnel = new DeviceIdentity();
		}

		public void GameStarted()
		{
			_funnel.Broadcast(DeviceIdentity.GameStartedStage);
			Post(DeviceIdentity.GameStartedStage);
		}

		public void LoginButtonClicked()
		{
			_funnel.Broadcast(DeviceIdentity.LoginButtonClickedStage);
			Post(DeviceIdentity.LoginButtonClickedStage);
		}

		public void LoginSucceeded()
		{
			_funnel.Broadcast(DeviceIdentity.LoginSucceededStage);
			Post(DeviceIdentity.LoginSucceededStage);
		}

		public void EACConnected()
		{
			_funnel.Broadcast(DeviceIdentity.EACConnectedStage);
			Post(DeviceIdentity.EACConnectedStage);
		}

		public void EACValidated()
		{
			_funnel.Broadcast(DeviceIdentity.EACValidatedStage);
			Post(DeviceIdentity.EACValidatedStage);
		}

		public void LastBuildChecked()
		{
			_funnel.Broadcast(DeviceIdentity.LastBuildCheckedStage);
			Post(DeviceIdentity.LastBuildCheckedStage);
		}

		public void RequestingMaintenanceMode()
		{
			_funnel.Broadcast(DeviceIdentity.RequestingMaintenanceModeStage);
			Post(DeviceIdentity.RequestingMaintenanceModeStage);
		}

		public void RequestingUserValidation()
		{
			_funnel.Broadcast(DeviceIdentity.RequestingUserValidationStage);
			Post(DeviceIdentity.RequestingUserValidationStage);
		}

		public void MaintenanceModeRetrieved()
		{
			_funnel.Broadcast(DeviceIdentity.MaintenanceModeRetrievedStage);
			Post(DeviceIdentity.MaintenanceModeRetrievedStage);
		}

		public void UserValidated()
		{
			_funnel.Broadcast(DeviceIdentity.UserValidatedStage);
			Post(DeviceIdentity.UserValidatedStage);
		}

		public void GaragesValidated()
		{
			_funnel.Broadcast(DeviceIdentity.GaragesValidatedStage);
			Post(DeviceIdentity.GaragesValidatedStage);
		}

		public void LoadingGameData()
		{
			_funnel.Broadcast(DeviceIdentity.LoadingGameDataStage);
			Post(DeviceIdentity.LoadingGameDataStage);
		}

		private void Post(string stage)
		{
		}
	}
}
