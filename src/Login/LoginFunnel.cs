using UnityEngine;

namespace Login
{
	public class LoginFunnel
	{
		private DeviceIdentity _funnel;

		public LoginFunnel()
		{
			_funnel = new DeviceIdentity();
		}

		public void GameStarted()
		{
			_funnel.Broadcast(DeviceIdentity.LookupKey1);
			Post(DeviceIdentity.LookupKey1);
		}

		public void LoginButtonClicked()
		{
			_funnel.Broadcast(DeviceIdentity.LookupKey2);
			Post(DeviceIdentity.LookupKey2);
		}

		public void LoginSucceeded()
		{
			_funnel.Broadcast(DeviceIdentity.LookupKey3);
			Post(DeviceIdentity.LookupKey3);
		}

		public void EACConnected()
		{
			_funnel.Broadcast(DeviceIdentity.LookupKey4);
			Post(DeviceIdentity.LookupKey4);
		}

		public void EACValidated()
		{
			_funnel.Broadcast(DeviceIdentity.LookupKey5);
			Post(DeviceIdentity.LookupKey5);
		}

		public void LastBuildChecked()
		{
			_funnel.Broadcast(DeviceIdentity.LookupKey6);
			Post(DeviceIdentity.LookupKey6);
		}

		public void RequestingMaintenanceMode()
		{
			_funnel.Broadcast(DeviceIdentity.LookupKey7);
			Post(DeviceIdentity.LookupKey7);
		}

		public void RequestingUserValidation()
		{
			_funnel.Broadcast(DeviceIdentity.LookupKey8);
			Post(DeviceIdentity.LookupKey8);
		}

		public void MaintenanceModeRetrieved()
		{
			_funnel.Broadcast(DeviceIdentity.LookupKey9);
			Post(DeviceIdentity.LookupKey9);
		}

		public void UserValidated()
		{
			_funnel.Broadcast(DeviceIdentity.LookupKey10);
			Post(DeviceIdentity.LookupKey10);
		}

		public void GaragesValidated()
		{
			_funnel.Broadcast(DeviceIdentity.LookupKey11);
			Post(DeviceIdentity.LookupKey11);
		}

		public void LoadingGameData()
		{
			_funnel.Broadcast(DeviceIdentity.LookupKey12);
			Post(DeviceIdentity.LookupKey12);
		}

		private void Post(string stage)
		{
		}
	}
}
