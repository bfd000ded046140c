/*
 * Persists only the session name, reading and writing it through the action after the base Load or
 * Save.
 */
namespace AutoMate.Plugins.BrareRa.Binders.Skybot
{

	public class EndSkybotSessionBinder : GenericBinder
	{
		public override void Load(AmlParam p, IContext context)
		{
			base.Load(p, context);
			SessionName = context.Info.Action.GetSessionName(p);
		}

		public override void Save(AmlParam p, IContext context)
		{
			base.Save(p, context);
			context.Info.Action.SetSessionName(p, SessionName);
		}
	}
}
