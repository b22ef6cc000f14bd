
/*
 * Reports whether a project is loaded, with optional settings; unlike its sibling events, it
 * leaves EventType as EventBase sets it.
 */
namespace Engine.Events
{
    public class ProjectEvent: EventBase
    {
        #region Properties

        public ProjectSettings Project { get; private set; }

        public bool IsLoaded { get; private set; }
        #endregion

        public ProjectEvent(bool isLoaded, ProjectSettings proj = null)
        {
            this.IsLoaded = isLoaded;
            this.Project = proj;
        }
    }
}
