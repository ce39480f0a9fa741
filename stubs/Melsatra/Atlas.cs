// Stand-in for Melsatra's sprite atlas: every name gives a blank sprite carrying that name.
using UnityEngine;

namespace Melsatra
{
    public class Atlas : MonoBehaviour
    {
        public Sprite GetSprite(string spriteName) => new Sprite { name = spriteName };
    }
}
