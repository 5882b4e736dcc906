// Scene 1, the open city: the objects its scripts use, their Inspector fields and each button's onClick.
using UnityEngine;

namespace Example
{
    public static partial class CityScene
    {
        public static void Build()
        {
            MainMenuScene.SystemControllers();
            B.FinishScene();
        }
    }
}
