namespace PELDEBEX.Client.Framework.Business
{
	/// <summary>
	/// A user that can receive items.
	/// </summary>
	public class UserItem
	{
		public string Name { get; set; }
	}
}
