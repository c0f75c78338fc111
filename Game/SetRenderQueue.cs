/*
 * At start, sets the shared material's render queue to queue, then sets each shared material i to
 * queues[i], up to the shorter length. Nothing happens without a renderer, a material or a queues
 * array.
 */
using UnityEngine;

[AddComponentMenu("Effects/SetRenderQueue")]
[RequireComponent(typeof(Renderer))]
public class SetRenderQueue : MonoBehaviour {
    public int queue = 1;
    public int[] queues;
    
    protected void Start()
    {
        if (!renderer || !renderer.sharedMaterial || queues == null)
            return;
        
        renderer.sharedMaterial.renderQueue = queue;
        for (int i = 0; i < queues.Length && i < renderer.sharedMaterials.Length; i++)
            renderer.sharedMaterials[i].renderQueue = queues[i];
    }
}
