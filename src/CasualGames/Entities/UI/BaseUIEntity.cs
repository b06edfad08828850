namespace CasualGames.Entities.UI
{
	/// <summary>
	/// A panel shown and hidden with its game object.
	/// </summary>
	public class BaseUIEntity : BaseEntity
	{
		public virtual void Show()
		{
			this.gameObject.SetActive(true);
		}

		public virtual void Hide()
		{
			this.gameObject.SetActive(false);
		}
	}
}
