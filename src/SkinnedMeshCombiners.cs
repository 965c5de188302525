using UnityEngine;
using System.Collections.Generic;

/// <summary>
/// Merges every child SkinnedMeshRenderer into one skinned mesh on this object, with one atlas
/// texture and one material. The source objects are destroyed.
/// </summary>
public class SkinnedMeshCombiners : MonoBehaviour {

	void Start(){
		 SkinnedMeshRenderer[] all = GetComponentsInChildren<SkinnedMeshRenderer>();
		
		List<Transform> boneList = new List<Transform>();
        List<BoneWeight> weightList = new List<BoneWeight>();
		List<CombineInstance> combineList = new List<CombineInstance>();
		List<Texture2D> textures = new List<Texture2D>();

		int subMeshCount = 0;
		foreach(SkinnedMeshRenderer smr in all){
			// The total submesh count sizes vertOffsets. Entries are indexed per renderer, so this
			// works while each mesh has at least one submesh.
			subMeshCount += smr.sharedMesh.subMeshCount;
		}
            int[] vertOffsets = new int[subMeshCount];
            int boneOffset = 0;
            for (int i = 0; i < all.Length; i++)
            {
                var smr = all[i];

                BoneWeight[] meshWeights = smr.sharedMesh.boneWeights;

                for (int bw = 0; bw < meshWeights.Length; bw++)
                {
                    BoneWeight bWeight = meshWeights[bw];
                    // Indices are shifted past the bones of earlier renderers because boneList
                    // concatenates them. If the first renderer has 20 bones, index 0 here becomes
                    // 20.
                    bWeight.boneIndex0 += boneOffset;
                    bWeight.boneIndex1 += boneOffset;
                    bWeight.boneIndex2 += boneOffset;
                    bWeight.boneIndex3 += boneOffset;

                    weightList.Add(bWeight);
                }
                // This grows only after the weights are shifted, so each renderer uses the count
                // of bones that come before it.
                boneOffset += smr.bones.Length;

                Transform[] bones = smr.bones;
                foreach (Transform bon in bones)
                {
                    boneList.Add(bon);
                }

                    // collect textures
                    if (smr.material.mainTexture != null){
                        textures.Add(smr.GetComponent<Renderer>().material.mainTexture as Texture2D);
                    }
                    else {
                        // A white stand-in keeps one atlas rect per renderer.
                        textures.Add(Texture2D.whiteTexture);
                    }
                    // create a CombineInstance
                    var ci = new CombineInstance();
                    ci.mesh = smr.sharedMesh;
                    // Stores this renderer's vertex count. The UV loop uses it to know where the
                    // next atlas rect starts.
                    vertOffsets[i] = ci.mesh.vertexCount;
                    ci.transform = transform.worldToLocalMatrix * smr.transform.localToWorldMatrix;
                    combineList.Add(ci);
                    // destroy
                    Destroy(smr.gameObject);
                }
                        
				
				var bindPoses = new List<Matrix4x4>();

				for (int b = 0; b < boneList.Count; b++) {
					bindPoses.Add(boneList[b].worldToLocalMatrix * transform.localToWorldMatrix);
				}
 
// combine instances
				SkinnedMeshRenderer newRenderer = gameObject.AddComponent<SkinnedMeshRenderer>();

					newRenderer.sharedMesh = new Mesh();
					// Merges all submeshes into one and applies each CombineInstance matrix, so
					// vertices end up in this object's local space.
					newRenderer.sharedMesh.CombineMeshes(combineList.ToArray(), true, true);
					// combine textures
					var tex = new Texture2D(128, 128);
					// Returns one rect per texture, in list order, in 0..1 UV units, with no
					// padding. The 128x128 texture is resized to fit.
					var uvRects = tex.PackTextures(textures.ToArray(), 0);
					// update all UVs for atlas texture
					var oldUVs = newRenderer.sharedMesh.uv;
					var newUVs = new Vector2[oldUVs.Length];
					int texId = 0, vertOffset = 0;
					for (int j = 0; j < newUVs.Length; j++) {
						// Maps the old UV into this renderer's rect. For a rect spanning x
						// 0.5..1.0, u = 0.2 becomes 0.6. Lerp clamps, so UVs outside 0..1 are
						// flattened.
						newUVs[j].x = Mathf.Lerp(uvRects[texId].xMin, uvRects[texId].xMax, oldUVs[j].x);
						newUVs[j].y = Mathf.Lerp(uvRects[texId].yMin, uvRects[texId].yMax, oldUVs[j].y);
						// Moves to the next rect after the running vertex total. With meshes of
						// 100 and 50 vertices, the switch happens after j = 99, so vertex 100 takes the second rect.
						if (j + 1 >= vertOffsets[texId] + vertOffset) {
							vertOffset += vertOffsets[texId];
							texId++;
						}
					}

					var mat = new Material(Shader.Find("Diffuse"));
					mat.mainTexture = tex;
					newRenderer.sharedMesh.uv = newUVs;
					
					// share material
					newRenderer.sharedMaterial = mat;
					// assign bones and bindPoses
					newRenderer.bones = boneList.ToArray();
					// The weights follow the same renderer order as the combined vertices, so
					// there is one per vertex.
					newRenderer.sharedMesh.boneWeights = weightList.ToArray();
	                newRenderer.sharedMesh.bindposes = bindPoses.ToArray();


        // Bounds must be rebuilt after the vertex data is replaced.
        newRenderer.sharedMesh.RecalculateBounds();
	}
}
