/*
 * Presenter for the planting window. OpenPlant stores the chosen land in the static
 * wPlantView.landIndex and then shows the window. Each refresh redraws the current page of seeds.
 * Init keeps the view in a public static field.
 */
using UnityEngine;

namespace FENDEZA
{
    public class wPlant : Presenter<wPlantView>
    {
        public static wPlantView view = null;
        public override void Init()
        {
            view = _view;
        }

        public override void OnClose() { }

        public override void OnDestory() { }

        public override void OnExit() { }

        public override void OnHide() { }

        public override void OnRefresh()
        {
            // nowSeedIndex is reset only in the view's Init, so the page viewed last is drawn
            // again.
            _view.SetSeedGroup(_view.nowSeedIndex);
        }

        public override void OnShow()
        {
        }

        public override void OnUpdate() { }

        public static void OpenPlant(int landIndex)
        {
            // Set before ShowWin, so the plant handler reads this land when a seed is chosen.
            wPlantView.landIndex = landIndex;
            WindowsController.ShowWin("wPlant");
        }

    }
}
