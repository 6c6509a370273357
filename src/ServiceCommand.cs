using Svelto.Command;
using Svelto.IoC;

internal sealed class ServiceCommand : ICommand, IInjectableCommand
{
	private wy _data;

	private azd _service;

	public ServiceCommand()
	{
	}

	[Inject]
	public azd Service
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
		this._data = (parameter as wy);
		return this;
	}

	/// <summary>
	/// Throws if Inject was not given a wy, since _data is then null.
	/// </summary>
	public void Execute()
	{
		this.Service.wbd(this._data.kgb);
	}
}
