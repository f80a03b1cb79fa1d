using Brume;
using RTSEngine.GameLogic;

namespace RTSEngine.GUI
{
    public class GuiManager
    {
        protected BuildManager buildManager = new BuildManager();
        public BuildManager BuildManager
        {
            get { return buildManager; }
            set { buildManager = value; }
        }

        /// <summary>
        /// Méthode appelée pour initialiser l'interface graphique.
        /// </summary>
        public virtual void Initialize()
        {
        }

        /// <summary>
        /// Méthode appelée pour avertir le manager en question qu'une image a été rendue.
        /// </summary>
        /// <param name="pGameMap"></param>
        public virtual void Update(GameMap pGameMap)
        {
            buildManager.Update(pGameMap, this);
        }

        /// <summary>
        /// The mouse counts as over the interface everywhere except the bottom 100 pixels of the
        /// render area.
        /// </summary>
        public bool IsMouseInGUI()
        {
            if (RTSEngineForm.Engine.HUDY(RTSEngineForm.Engine.WindowMouseY) >
                RTSEngineForm.Engine.HUDY(
                    RTSEngineForm.Engine.BrumeHeight - 100
                    ))
                return false;
            return true;
        }
    }
}
