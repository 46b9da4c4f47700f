/*
 * Contract for a UI view that loads, unloads and refreshes itself.
 */
using UnityEngine;


public interface ISampleAppUIView
{
    void LoadView();
    void UnLoadView();
    void UpdateUI(bool tf);
}
