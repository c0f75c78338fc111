/*
 * Drives the "_QOffset" vector on two lists of in-game materials, and swaps their shaders at Start
 * when useCurveShader is set. SetShaderOffset only records a target and sets changeCurveOffset,
 * and Update then eases currOffset toward that target each frame, writing it to every non-null
 * material. SetShaderOffsetOnce writes a value at once and also stores it in currOffset, so later
 * easing starts from it.
 */
using UnityEngine;

public class CurveShaderManager : MonoBehaviour
{
    public bool useCurveShader;
    public Shader diffuse2Shader;
    public Shader diffuseParticle2Shader;

    public Material[] inGameMaterials;

    public Material[] inGameParticleMaterials;

    public bool changeCurveOffset;
    /// <summary>
    /// A Vector4 is assigned here and converts implicitly to Vector2, keeping (1, 0).
    /// </summary>
    public Vector2 defaultOffsetValueVector2 = new Vector4(1, 0);
    public Vector2 currOffset = Vector2.zero;
    public Vector2 targetOffset = Vector2.zero;

	// Use this for initialization
	void Start () {
        if (useCurveShader) ChangeShader();
	}
	
	// Update is called once per frame
	void Update () {
        if (changeCurveOffset) LerpCurveValue();
	}

    public void SetShaderOffset(Vector2 offsetValue)
    {
        targetOffset = offsetValue;
        if(targetOffset != currOffset) changeCurveOffset = true;
    }
    public void SetShaderOffsetOnce(Vector2 offsetValue)
    {
        currOffset = offsetValue;
        for (int i = 0; i < inGameMaterials.Length; i++)
        {
            if (inGameMaterials[i] == null) continue;
            inGameMaterials[i].SetVector("_QOffset", offsetValue);
        }
        for (int i = 0; i < inGameParticleMaterials.Length; i++)
        {
            if (inGameParticleMaterials[i] == null) continue;
            inGameParticleMaterials[i].SetVector("_QOffset", offsetValue);
        }
    }

    void LerpCurveValue()
    {
        // Lerp by deltaTime*0.2 closes a fixed share of the remaining gap each frame, e.g. at 60
        // fps about 0.33%, so the approach slows near the target.
        currOffset = Vector2.Lerp(currOffset, targetOffset, Time.deltaTime*0.2f);
        for(int i=0;i<inGameMaterials.Length;i++)
        {
            if (inGameMaterials[i] == null) continue;
            inGameMaterials[i].SetVector("_QOffset", currOffset);
        }
        for (int i = 0; i < inGameParticleMaterials.Length; i++)
        {
            if (inGameParticleMaterials[i] == null) continue;
            inGameParticleMaterials[i].SetVector("_QOffset", currOffset);
        }
        // Unity's Vector2 equality is approximate, which lets this check end the easing.
        if (targetOffset == currOffset) changeCurveOffset = false;
    }
    void ChangeShader()
    {
        for(int i=0;i<inGameMaterials.Length;i++)
        {
            if (inGameMaterials[i] == null) continue;
            inGameMaterials[i].shader = diffuse2Shader;
        }
        for(int i=0;i<inGameParticleMaterials.Length;i++)
        {
            if (inGameParticleMaterials[i] == null) continue;
            inGameParticleMaterials[i].shader = diffuseParticle2Shader;
        }
    }
}
