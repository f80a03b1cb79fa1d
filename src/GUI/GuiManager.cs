using System;
using System.Collections.Generic;
using System.Drawing;
using Brume;
using RTSEngine.GameLogic;
using RTSEngine.Entities.Static.Buildings.Towers;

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

        private List<GuiButton> _lstButtons = new List<GuiButton>();

        /// <summary>
        /// Méthode appelée pour initialiser l'interface graphique.
        /// </summary>
        public virtual void Initialize()
        {
            // Boutons de construction, dans la bande de 100 pixels du bas.
            int iY = RTSEngineForm.Engine.BrumeHeight - 50;
            AddBuildButton("canon", new Rectangle(60, iY, 80, 80), () => new CanonTower(new BrumeVector(), 0));
            AddBuildButton("magic", new Rectangle(160, iY, 80, 80), () => new MagicTower(new BrumeVector(), 0));
        }

        /// <summary>
        /// Un clic sur le bouton annule l'aperçu en cours et en crée un de la tour donnée,
        /// avec sa portée affichée.
        /// </summary>
        private void AddBuildButton(string pTexture, Rectangle pLocation, Func<Tower> pCreateTower)
        {
            GuiButton oButton = new GuiButton(pTexture, pLocation);
            oButton.Click += delegate
            {
                buildManager.CancelBuilding();
                Tower oTower = pCreateTower();
                oTower.Range.ShowRange();
                buildManager.CurrentBuilding = oTower;
            };
            _lstButtons.Add(oButton);
        }

        /// <summary>
        /// Méthode appelée pour avertir le manager en question qu'une image a été rendue.
        /// </summary>
        /// <param name="pGameMap"></param>
        public virtual void Update(GameMap pGameMap)
        {
            foreach (GuiButton oButton in _lstButtons)
                oButton.Update();
            buildManager.Update(pGameMap, this);
        }

        /// <summary>
        /// The mouse counts as over the interface in the bottom 100 pixels of the render area.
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
