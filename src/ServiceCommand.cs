using Svelto.Command;
using Svelto.IoC;

internal sealed class ServiceCommand : ICommand, IInjectableCommand
{
	private ServiceCommandData _data;

	private IViewService _service;

	public ServiceCommand()
	{
	}

	[Inject]
	public IViewService Service
	{
		private get
		{
			return this._service;
		}
		set
		{
			this._service = value;
		}
	}

	public ICommand Inject(object parameter)
	{
		this._data = (parameter as ServiceCommandData);
		return this;
	}

	/// <summary>
	/// Throws if Inject was not given a ServiceCommandData, since _data is then null.
	/// </summary>
	public void Execute()
	{
		this.Service.HandleData(this._data.Data);
	}
}
