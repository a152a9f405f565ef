/*
 * A Unity component whose Awake, Show and Hide have empty bodies, so calling them changes nothing.
 */
using UnityEngine;

namespace SOLDERA.Loader
{
  public class UIHexaLoader : MonoBehaviour
  {
    public void Awake() {
    }

    public void Show() {
    }

    public void Hide() {
    }
  }
}
