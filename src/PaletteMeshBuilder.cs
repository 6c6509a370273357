/// <summary>
/// Flattens a chunk's cube blocks into combined meshes that are coloured through small lookup
/// textures rather than per-block materials. CreateChunkData records each block's rotation, scale,
/// mesh filters and palette index under the hash of its anchor point.
/// PaletteTextures.GatherMeshInstances turns every renderer and material into a MeshInstance,
/// batches them under a 65000-vertex budget, and hands each batch to BuildChunk, which makes a
/// palette texture, a per-face atlas and a per-instance mask, then calls
/// CombinedMeshBuilder.CombineMeshes. PopulateTextures then writes health and face-contact data
/// into those textures, and a ChunkMeshUpdater is given the same face and texture dictionaries by
/// reference.
/// </summary>
internal sealed class PaletteMeshBuilder
{
	public PaletteMeshBuilder()
	{
	}

	/// <summary>
	/// Looked up by name once, when the type initialises; PaletteTextures uses them as replacement
	/// shaders in its name-keyed table.
	/// </summary>
	private static UnityEngine.Shader solidlitShader = UnityEngine.Shader.Find(StringDecoder.GetString(28965985));

	private static UnityEngine.Shader solidShader = UnityEngine.Shader.Find(StringDecoder.GetString(28966033));

	private static UnityEngine.Shader cutoutlitShader = UnityEngine.Shader.Find(StringDecoder.GetString(28966082));

	private static UnityEngine.Shader cutoutShader = UnityEngine.Shader.Find(StringDecoder.GetString(28966135));

	/// <summary>
	/// Face lists used by RebuildChunkMesh and kept between calls. CreateChunkData adds each
	/// block's anchor hash with Add, so rebuilding the same blocks again throws unless ClearCaches
	/// runs first.
	/// </summary>
	private static System.Collections.Generic.Dictionary<int, System.Collections.Generic.List<PaletteMeshBuilder.MeshInstance>> faceChunks = new System.Collections.Generic.Dictionary<int, System.Collections.Generic.List<PaletteMeshBuilder.MeshInstance>>();

	/// <summary>
	/// Texture sets from rebuilds, keyed by the instance ID of each combined MeshFilter that
	/// BuildChunk creates.
	/// </summary>
	private static System.Collections.Generic.Dictionary<int, PaletteMeshBuilder.ChunkTextureSet> faceTextures = new System.Collections.Generic.Dictionary<int, PaletteMeshBuilder.ChunkTextureSet>();

	/// <summary>
	/// Works on fresh local dictionaries, so unlike RebuildChunkMesh it does not depend on the
	/// static caches being cleared.
	/// </summary>
	internal static UnityEngine.GameObject BuildChunkObject(ColorPaletteData chunkPalette, UnityEngine.Transform chunkTransform, Svelto.DataStructures.FasterList<PaletteMeshCube> chunkTextureParams, TargetType targetType)
	{
		System.Collections.Generic.Dictionary<int, System.Collections.Generic.List<PaletteMeshBuilder.MeshInstance>> dictionary = new System.Collections.Generic.Dictionary<int, System.Collections.Generic.List<PaletteMeshBuilder.MeshInstance>>();
		System.Collections.Generic.Dictionary<int, PaletteMeshBuilder.MeshSourceData> dictionary2 = new System.Collections.Generic.Dictionary<int, PaletteMeshBuilder.MeshSourceData>();
		System.Collections.Generic.Dictionary<int, PaletteMeshBuilder.ChunkTextureSet> dictionary3 = new System.Collections.Generic.Dictionary<int, PaletteMeshBuilder.ChunkTextureSet>();
		PaletteMeshBuilder.CreateChunkData(chunkTextureParams, dictionary2, dictionary);
		UnityEngine.GameObject gameObject = new UnityEngine.GameObject(StringDecoder.GetString(28966164));
		// The new root waits under the built-meshes root until BuildChunks moves it under
		// chunkTransform.
		gameObject.transform.parent = BuiltMeshesRoot.GetInstance().GetRoot();
		PaletteMeshBuilder.BuildChunks(gameObject, chunkTransform, dictionary2, dictionary, chunkPalette, dictionary3, targetType);
		// Runs last because ColorOffset and InstanceId on each MeshInstance are only set once the
		// combined meshes exist.
		PaletteMeshBuilder.PopulateTextures(chunkTextureParams, dictionary, dictionary3, false);
		return gameObject;
	}

	/// <summary>
	/// A ChunkMeshUpdater set up by RebuildChunkMesh holds these same dictionary objects, so
	/// clearing them also empties what it sees.
	/// </summary>
	internal static void ClearCaches()
	{
		PaletteMeshBuilder.faceChunks.Clear();
		PaletteMeshBuilder.faceTextures.Clear();
	}

	/// <summary>
	/// Passes true for both isPostFX and updating. The mask texture therefore becomes ARGB32, so
	/// the red marker for blocks with dya above zero is kept. No new updater is added; the existing
	/// one is pointed at the static caches.
	/// </summary>
	internal static void RebuildChunkMesh(ColorPaletteData chunkPalette, UnityEngine.GameObject chunkCombined, ChunkMeshUpdater chunkMeshUpdater, Svelto.DataStructures.FasterList<PaletteMeshCube> chunkTextureParams, TargetType targetType)
	{
		System.Collections.Generic.Dictionary<int, PaletteMeshBuilder.MeshSourceData> dictionary = new System.Collections.Generic.Dictionary<int, PaletteMeshBuilder.MeshSourceData>();
		PaletteMeshBuilder.CreateChunkData(chunkTextureParams, dictionary, PaletteMeshBuilder.faceChunks);
		PaletteMeshBuilder.PaletteTextures.GatherMeshInstances(chunkCombined, dictionary, PaletteMeshBuilder.faceChunks, chunkPalette, PaletteMeshBuilder.faceTextures, true, targetType);
		chunkMeshUpdater.chunkFaces = PaletteMeshBuilder.faceChunks;
		chunkMeshUpdater.chunkTextures = PaletteMeshBuilder.faceTextures;
		PaletteMeshBuilder.PopulateTextures(chunkTextureParams, PaletteMeshBuilder.faceChunks, PaletteMeshBuilder.faceTextures, true);
	}

	private static void BuildChunks(UnityEngine.GameObject chunkCombined, UnityEngine.Transform chunkTransform, System.Collections.Generic.Dictionary<int, PaletteMeshBuilder.MeshSourceData> sceneBlockMeshes, System.Collections.Generic.Dictionary<int, System.Collections.Generic.List<PaletteMeshBuilder.MeshInstance>> chunkFaces, ColorPaletteData chunkPalette, System.Collections.Generic.Dictionary<int, PaletteMeshBuilder.ChunkTextureSet> chunkTextures, TargetType targetType)
	{
		// An empty block set builds no combined child, yet the root is still placed and the
		// updater still added.
		if (sceneBlockMeshes.Count > 0)
		{
			PaletteMeshBuilder.PaletteTextures.GatherMeshInstances(chunkCombined, sceneBlockMeshes, chunkFaces, chunkPalette, chunkTextures, false, targetType);
		}
		// Assigning parent keeps the world pose, so the local position and rotation are reset to
		// make the root coincide with chunkTransform.
		chunkCombined.transform.parent = chunkTransform;
		chunkCombined.transform.localPosition = UnityEngine.Vector3.zero;
		chunkCombined.transform.localRotation = UnityEngine.Quaternion.identity;
		// A new ChunkMeshUpdater is added on every call, and it gets the dictionaries that
		// PopulateTextures is about to fill.
		ChunkMeshUpdater chunkMeshUpdater = chunkTransform.gameObject.AddComponent<ChunkMeshUpdater>();
		chunkMeshUpdater.chunkCombined = chunkCombined;
		chunkMeshUpdater.chunkFaces = chunkFaces;
		chunkMeshUpdater.chunkTextures = chunkTextures;
	}

	/// <summary>
	/// Keys every block by the hash of its cell; two blocks with the same hash make Add throw.
	/// Each block also gets an empty face list that BuildChunk later fills.
	/// </summary>
	private static void CreateChunkData(Svelto.DataStructures.FasterList<PaletteMeshCube> chunkTextureParams, System.Collections.Generic.Dictionary<int, PaletteMeshBuilder.MeshSourceData> sceneBlockMeshes, System.Collections.Generic.Dictionary<int, System.Collections.Generic.List<PaletteMeshBuilder.MeshInstance>> chunkFaces)
	{
		int i = chunkTextureParams.Count - 1;
		while (i >= 0)
		{
			UnityEngine.Transform blockTransform = chunkTextureParams[i].cubeTransform;
			BuffEntity blockDesign = chunkTextureParams[i].cube;
			int hashCode = blockDesign.AnchorPoint.GetHashCode();
			// The true argument includes inactive children, so hidden renderers are collected too.
			UnityEngine.MeshRenderer[] componentsInChildren = blockTransform.GetComponentsInChildren<UnityEngine.MeshRenderer>(true);
			System.Collections.Generic.List<UnityEngine.MeshFilter> list = new System.Collections.Generic.List<UnityEngine.MeshFilter>();
			foreach (UnityEngine.MeshRenderer meshRenderer in componentsInChildren)
			{
				UnityEngine.MeshFilter component = meshRenderer.GetComponent<UnityEngine.MeshFilter>();
				list.Add(component);
			}
			// The block rotation is composed with the first renderer's local rotation, and that
			// renderer's world scale is used for every mesh of the block. A block with no
			// MeshRenderer fails here on an empty array.
			UnityEngine.Quaternion b = ScaleTable.RotationToQuaternion(blockDesign.Rotation) * componentsInChildren[0].transform.localRotation;
			UnityEngine.Vector3 lossyScale = componentsInChildren[0].transform.lossyScale;
			chunkFaces.Add(hashCode, new System.Collections.Generic.List<PaletteMeshBuilder.MeshInstance>());
			PaletteMeshBuilder.MeshSourceData value;
			value = new PaletteMeshBuilder.MeshSourceData();
			value.rotation = b;
			value.scale = lossyScale;
			value.meshFilters = list.ToArray();
			value.paletteIndex = blockDesign.usedIndex;
			sceneBlockMeshes.Add(hashCode, value);
			i--;
		}
	}

	/// <summary>
	/// Writes two per-pixel layers: one pixel per mesh instance (red marks an updated block with
	/// dya above zero, alpha carries the ratio of health to maximum health), then face-mask alpha
	/// for faces touching a neighbour.
	/// </summary>
	private static void PopulateTextures(Svelto.DataStructures.FasterList<PaletteMeshCube> chunkTextureParams, System.Collections.Generic.Dictionary<int, System.Collections.Generic.List<PaletteMeshBuilder.MeshInstance>> chunkFaces, System.Collections.Generic.Dictionary<int, PaletteMeshBuilder.ChunkTextureSet> chunkTextures, bool updating)
	{
		for (int i = chunkTextureParams.Count - 1; i >= 0; i--)
		{
			BuffEntity blockDesign = chunkTextureParams[i].cube;
			int hashCode = blockDesign.AnchorPoint.GetHashCode();
			// Example: health 90 of 100 gives 0.9, which is clamped to 0.8, so alpha is 204. 50 of
			// 100 gives alpha 127, since the byte cast truncates 127.5. Only exactly full health
			// reaches 255.
			float num = (float)blockDesign.Health / (float)blockDesign.CubeMaxHealth;
			if (num != 1f)
			{
				num = UnityEngine.Mathf.Min(num, 0.8f);
			}
			byte b = 0;
			// Red is only set when rebuilding; a first build writes 0 for every block.
			if (updating && blockDesign.dya > 0)
			{
				b = 255;
			}
			UnityEngine.Color32 pixelData = new UnityEngine.Color32(b, 0, 0, (byte)(num * 255f));
			System.Collections.Generic.List<PaletteMeshBuilder.MeshInstance> list;
			// Each mesh instance of the block gets the same pixel, in the mask of whichever
			// combined mesh it landed in.
			if (chunkFaces.TryGetValue(hashCode, out list))
			{
				for (int j = list.Count - 1; j >= 0; j--)
				{
					PaletteMeshBuilder.MeshInstance cubeMesh = list[j];
					UnityEngine.Color32[] data = chunkTextures[cubeMesh.InstanceId].instanceColors;
					// ColorOffset is a multiple of FaceTextureLayout.PixelsPerCube(), so dividing gives the instance's
					// index within the mask texture.
					int num2 = cubeMesh.ColorOffset / FaceTextureLayout.PixelsPerCube();
					data[num2] = pixelData;
				}
			}
		}
		// The second pass marks, in the face atlas, every face of a block that meets another block
		// of this chunk.
		for (int i = 0; i < chunkTextureParams.Count; i++)
		{
			BuffEntity blockDesign = chunkTextureParams[i].cube;
			HealLink blockFaces = blockDesign.GetLinks();
			int hashCode2 = blockDesign.AnchorPoint.GetHashCode();
			System.Collections.Generic.List<PaletteMeshBuilder.MeshInstance> list2;
			if (chunkFaces.TryGetValue(hashCode2, out list2))
			{
				Svelto.DataStructures.FasterList<HealLink> connectionPoints = blockDesign.GetLinks().GetChildren();
				for (int j = connectionPoints.Count - 1; j >= 0; j--)
				{
					HealLink connectionPointBlockFaceMapping = connectionPoints[j];
					// A link counts only when its wty flag is false and its target block is also a
					// key in chunkFaces.
					if (!connectionPointBlockFaceMapping.wty && chunkFaces.ContainsKey(connectionPointBlockFaceMapping.GetTarget().AnchorPoint.GetHashCode()))
					{
						for (int l = list2.Count - 1; l >= 0; l--)
						{
							PaletteMeshBuilder.MeshInstance cubeMesh2 = list2[l];
							UnityEngine.Color32[] data2 = chunkTextures[cubeMesh2.InstanceId].paletteColors;
							UnityEngine.Quaternion lhs = ScaleTable.RotationToQuaternion(blockDesign.Rotation);
							// The connection direction is rotated by the block's rotation before
							// CubeFaces.FromDirection picks the face slot.
							UnityEngine.Vector3 b2 = lhs * blockFaces.GetConnectionPoint(connectionPointBlockFaceMapping).direction;
							int num3 = (int)CubeFaces.FromDirection(b2);
							// The offset passed is this block's anchor minus the target's anchor,
							// so JoinsOnFace gets the direction from the target towards this
							// block.
							if (ConnectionRules.JoinsOnFace(connectionPointBlockFaceMapping.GetTarget().GetCube(), ScaleTable.RotationToQuaternion(connectionPointBlockFaceMapping.GetTarget().Rotation), ((Int3)blockDesign.AnchorPoint - (Int3)connectionPointBlockFaceMapping.GetTarget().AnchorPoint).ToVector3()))
							{
								// This is the same atlas pixel that the combined mesh's uv2 points
								// at for vertices of that face.
								data2[cubeMesh2.ColorOffset + num3].a = byte.MaxValue;
							}
						}
					}
				}
			}
		}
		// Uploads each texture set once at the end; Apply(false, false) skips mipmap updates and
		// leaves the pixel data readable for later edits.
		foreach (PaletteMeshBuilder.ChunkTextureSet chunkTextures2 in chunkTextures.Values)
		{
			chunkTextures2.instanceTexture.SetPixels32(chunkTextures2.instanceColors);
			chunkTextures2.instanceTexture.Apply(false, false);
			chunkTextures2.indexTexture.SetPixels32(chunkTextures2.paletteColors);
			chunkTextures2.indexTexture.Apply(false, false);
		}
	}

	internal sealed class CombinedMeshBuilder
	{
		/// <summary>
		/// Scratch caches that every CombineMeshes call clears and refills, so two calls must not
		/// overlap.
		/// </summary>
		private static System.Collections.Generic.Dictionary<int, System.Collections.Generic.List<int>> cachedTriangleDicts = new System.Collections.Generic.Dictionary<int, System.Collections.Generic.List<int>>();

		/// <summary>
		/// Keyed by mesh instance ID, so a mesh shared by many blocks has its arrays read once per
		/// call; each Mesh array property read returns a new copy.
		/// </summary>
		private static System.Collections.Generic.Dictionary<int, PaletteMeshBuilder.CombinedMeshBuilder.MeshVertexCache> cachedTempMeshData = new System.Collections.Generic.Dictionary<int, PaletteMeshBuilder.CombinedMeshBuilder.MeshVertexCache>();

		/// <summary>
		/// Decodes a face direction from a source vertex colour. The first non-zero channel of r, g
		/// and b picks the axis; 1 gives the positive direction (up, forward or right) and any
		/// other value gives the negative one. All zero returns Vector3.one, which
		/// GetCubeFaceFromNormal maps to Other.
		/// </summary>
		private static UnityEngine.Vector3 GetNormalFromVertexColor(ref UnityEngine.Color uv1, ref UnityEngine.Quaternion quaternion)
		{
			if (uv1.r != 0f)
			{
				if (uv1.r == 1f)
				{
					return quaternion * UnityEngine.Vector3.up;
				}
				return quaternion * UnityEngine.Vector3.down;
			}
			else if (uv1.g != 0f)
			{
				if (uv1.g == 1f)
				{
					return quaternion * UnityEngine.Vector3.forward;
				}
				return quaternion * UnityEngine.Vector3.back;
			}
			else
			{
				if (uv1.b != 0f)
				{
					if (uv1.b == 1f)
					{
						return quaternion * UnityEngine.Vector3.right;
					}
					return quaternion * UnityEngine.Vector3.left;
				}
				return UnityEngine.Vector3.one;
			}
		}

		/// <summary>
		/// Unity's Vector3 equality allows only a tiny tolerance, so a face is named only when the
		/// rotation maps it onto a world axis; anything else becomes Other.
		/// </summary>
		private static CubeFace GetCubeFaceFromNormal(UnityEngine.Vector3 normal)
		{
			if (normal == UnityEngine.Vector3.up)
			{
				return CubeFace.Up;
			}
			if (normal == UnityEngine.Vector3.down)
			{
				return CubeFace.Down;
			}
			if (normal == UnityEngine.Vector3.left)
			{
				return CubeFace.Left;
			}
			if (normal == UnityEngine.Vector3.right)
			{
				return CubeFace.Right;
			}
			if (normal == UnityEngine.Vector3.forward)
			{
				return CubeFace.Front;
			}
			if (normal == UnityEngine.Vector3.back)
			{
				return CubeFace.Back;
			}
			return CubeFace.Other;
		}

		/// <summary>
		/// Merges every instance into one mesh with one submesh per material, baking world matrices
		/// into the vertices. It also rewrites each MeshInstance: ColorOffset, VertexOffset and
		/// SubMeshIndex then refer to the combined mesh, and PaletteIndex is replaced by the
		/// material's palette-texture offset, or -1.
		/// </summary>
		public static UnityEngine.Mesh CombineMeshes(System.Collections.Generic.Dictionary<UnityEngine.Material, System.Collections.Generic.List<PaletteMeshBuilder.MeshInstance>> cubeMeshesPerMaterial, System.Collections.Generic.Dictionary<UnityEngine.Material, int> materialOffsets, int numChunkFaceBlocks)
		{
			int num = 0;
			PaletteMeshBuilder.CombinedMeshBuilder.cachedTempMeshData.Clear();
			foreach (System.Collections.Generic.List<PaletteMeshBuilder.MeshInstance> list in cubeMeshesPerMaterial.Values)
			{
				for (int j = 0; j < list.Count; j++)
				{
					num += list[j].SourceMesh.vertexCount;
				}
			}
			// Arrays are sized to the summed vertex count; GatherMeshInstances keeps that under
			// 65000, so the default 16-bit index buffer can address it.
			UnityEngine.Vector3[] array = new UnityEngine.Vector3[num];
			UnityEngine.Vector3[] array2 = new UnityEngine.Vector3[num];
			UnityEngine.Vector4[] array3 = new UnityEngine.Vector4[num];
			UnityEngine.Vector2[] array4 = new UnityEngine.Vector2[num];
			UnityEngine.Vector2[] array5 = new UnityEngine.Vector2[num];
			UnityEngine.Color32[] array6 = new UnityEngine.Color32[num];
			UnityEngine.Mesh mesh = new UnityEngine.Mesh();
			mesh.name = StringDecoder.GetString(28965973);
			int num2 = 0;
			int num3 = 0;
			int num7 = 0;
			int blockIndex = 0;
			PaletteMeshBuilder.CombinedMeshBuilder.cachedTriangleDicts.Clear();
			foreach (System.Collections.Generic.KeyValuePair<UnityEngine.Material, System.Collections.Generic.List<PaletteMeshBuilder.MeshInstance>> keyValuePair in cubeMeshesPerMaterial)
			{
				UnityEngine.Material key = keyValuePair.Key;
				System.Collections.Generic.List<PaletteMeshBuilder.MeshInstance> value = keyValuePair.Value;
				int num5 = -1;
				// A material that SetShaderColors did not map to a replacement shader has no
				// entry, keeps -1 here and gets black vertex colours.
				if (materialOffsets.ContainsKey(key))
				{
					num5 = materialOffsets[key];
				}
				// Each material gets the next submesh number, so subMeshCount ends up equal to the
				// number of materials.
				num2 = num3++;
				int num6 = 0;
				for (int k = 0; k < value.Count; k++)
				{
					PaletteMeshBuilder.MeshInstance cubeMesh = value[k];
					// The UnityEngine.Object truth test skips missing meshes in both passes, which
					// keeps the index array size and the fill in step.
					if (cubeMesh.SourceMesh)
					{
						num6 += cubeMesh.SourceMesh.GetTriangles(cubeMesh.SubMeshIndex).Length;
					}
				}
				int[] indices = new int[num6];
				int num4 = 0;
				for (int l = 0; l < value.Count; l++)
				{
					PaletteMeshBuilder.MeshInstance cubeMesh2 = value[l];
					UnityEngine.Mesh mesh2 = cubeMesh2.SourceMesh;
					if (mesh2)
					{
						PaletteMeshBuilder.CombinedMeshBuilder.MeshVertexCache sceneChunkMeshData;
						if (!PaletteMeshBuilder.CombinedMeshBuilder.cachedTempMeshData.TryGetValue(mesh2.GetInstanceID(), out sceneChunkMeshData))
						{
							sceneChunkMeshData = default(PaletteMeshBuilder.CombinedMeshBuilder.MeshVertexCache);
							sceneChunkMeshData.positions = mesh2.vertices;
							sceneChunkMeshData.normals = mesh2.normals;
							sceneChunkMeshData.tangents = mesh2.tangents;
							sceneChunkMeshData.uvs = mesh2.uv;
							sceneChunkMeshData.colors = mesh2.colors;
							PaletteMeshBuilder.CombinedMeshBuilder.cachedTempMeshData.Add(mesh2.GetInstanceID(), sceneChunkMeshData);
						}
						UnityEngine.Matrix4x4 matrix4x = cubeMesh2.WorldMatrix;
						// Normals and tangents use the inverse transpose so they stay
						// perpendicular to surfaces under non-uniform scale; positions use the
						// matrix itself.
						matrix4x = matrix4x.inverse.transpose;
						PaletteMeshBuilder.CombinedMeshBuilder.CombineVerticesWithOffset(sceneChunkMeshData.positions, array, num7, ref cubeMesh2.WorldMatrix);
						PaletteMeshBuilder.CombinedMeshBuilder.CombineNormalsWithOffset(sceneChunkMeshData.normals, array2, num7, ref matrix4x);
						PaletteMeshBuilder.CombinedMeshBuilder.CombineTangentsWithOffset(sceneChunkMeshData.tangents, array3, num7, ref matrix4x);
						PaletteMeshBuilder.CombinedMeshBuilder.CombineUVsWithOffset(sceneChunkMeshData.uvs, array4, num7);
						// Every instance gets FaceTextureLayout.PixelsPerCube() consecutive pixels; blockIndex counts
						// instances across all materials, so offsets never overlap.
						cubeMesh2.ColorOffset = blockIndex * FaceTextureLayout.PixelsPerCube();
						UnityEngine.Color[] array7 = sceneChunkMeshData.colors;
						UnityEngine.Color color = UnityEngine.Color.black;
						if (num5 >= 0)
						{
							// Points the vertex colour at texel centres of the 64-pixel palette
							// texture. With PaletteIndex 3, num8 is 6, so r is 6.5/64 (diffuse
							// pixel 6) and g is 7.5/64 (specular pixel 7), while b selects the
							// material's own pixel. The colour is stored as bytes in colors32.
							int num8 = cubeMesh2.PaletteIndex * 2;
							color = new UnityEngine.Color((num8 + 0.5f) / 64f, (num8 + 1.5f) / 64f, (num5 + 0.5f) / 64f, 0f);
						}
						int num9 = num7 + mesh2.vertexCount;
						// The Other slot is used when the source mesh has fewer colours than vertices.
						int num10 = (int)CubeFace.Other;
						// Vertices past the end of the source colour array keep the face found for
						// the last coloured vertex; only a mesh with no colours uses Other
						// throughout.
						for (int m = num7; m < num9; m++)
						{
							array6[m] = color;
							if (array7.Length > m - num7)
							{
								num10 = (int)PaletteMeshBuilder.CombinedMeshBuilder.GetCubeFaceFromNormal(PaletteMeshBuilder.CombinedMeshBuilder.GetNormalFromVertexColor(ref array7[m - num7], ref cubeMesh2.Rotation));
							}
							int num11 = cubeMesh2.ColorOffset + num10;
							// uv2 addresses one texel of the 224-wide face atlas. For example,
							// slot 230 lands in column 6 of row 1, giving u = 6.5/224 and v = 1.5
							// divided by the atlas height numChunkFaceBlocks.
							float num12 = num11 % 224;
							float num13 = UnityEngine.Mathf.FloorToInt(num11 / 224f);
							array5[m] = new UnityEngine.Vector2((num12 + 0.5f) / 224f, (num13 + 0.5f) / numChunkFaceBlocks);
						}
						int[] triangles = mesh2.GetTriangles(cubeMesh2.SubMeshIndex);
						// These are overwritten only after GetTriangles has read the source
						// submesh.
						cubeMesh2.SubMeshIndex = num2;
						cubeMesh2.VertexOffset = num7;
						cubeMesh2.PaletteIndex = num5;
						for (int n = 0; n < triangles.Length; n++)
						{
							// Source indices are shifted to where this instance's vertices start
							// in the combined arrays.
							indices[n + num4] = triangles[n] + num7;
						}
						num4 += triangles.Length;
						num7 += mesh2.vertexCount;
						blockIndex++;
					}
				}
				if (PaletteMeshBuilder.CombinedMeshBuilder.cachedTriangleDicts.ContainsKey(num2))
				{
					PaletteMeshBuilder.CombinedMeshBuilder.cachedTriangleDicts[num2].AddRange(indices);
				}
				else
				{
					PaletteMeshBuilder.CombinedMeshBuilder.cachedTriangleDicts.Add(num2, new System.Collections.Generic.List<int>(indices));
				}
			}
			mesh.vertices = array;
			mesh.normals = array2;
			mesh.colors32 = array6;
			mesh.tangents = array3;
			mesh.uv = array4;
			mesh.uv2 = array5;
			// subMeshCount has to be set before SetTriangles can address the higher submesh
			// indices.
			mesh.subMeshCount = num3;
			foreach (int num14 in PaletteMeshBuilder.CombinedMeshBuilder.cachedTriangleDicts.Keys)
			{
				mesh.SetTriangles(PaletteMeshBuilder.CombinedMeshBuilder.cachedTriangleDicts[num14], num14);
			}
			return mesh;
		}

		private static void CombineVerticesWithOffset(UnityEngine.Vector3[] verts, UnityEngine.Vector3[] combinedVerts, int offset, ref UnityEngine.Matrix4x4 matrix)
		{
			for (int i = 0; i < verts.Length; i++)
			{
				combinedVerts[i + offset] = matrix.MultiplyPoint3x4(verts[i]);
			}
		}

		/// <summary>
		/// Normals are renormalised after the transform because scale in the matrix changes their
		/// length.
		/// </summary>
		private static void CombineNormalsWithOffset(UnityEngine.Vector3[] vNormals, UnityEngine.Vector3[] combinedNormals, int offset, ref UnityEngine.Matrix4x4 matrix4X)
		{
			for (int i = 0; i < vNormals.Length; i++)
			{
				combinedNormals[i + offset] = matrix4X.MultiplyVector(vNormals[i]).normalized;
			}
		}

		private static void CombineUVsWithOffset(UnityEngine.Vector2[] uvs, UnityEngine.Vector2[] combinedUvs, int offset)
		{
			System.Array.Copy(uvs, 0, combinedUvs, offset, uvs.Length);
		}

		private static void CombineColorsWithOffset(UnityEngine.Color[] colors, UnityEngine.Color[] combinedColors, int offset)
		{
			System.Array.Copy(colors, 0, combinedColors, offset, colors.Length);
		}

		/// <summary>
		/// Only xyz is transformed; w, the tangent handedness sign, is copied unchanged.
		/// </summary>
		private static void CombineTangentsWithOffset(UnityEngine.Vector4[] tangents, UnityEngine.Vector4[] combinedTangents, int offset, ref UnityEngine.Matrix4x4 matrix4X)
		{
			for (int i = 0; i < tangents.Length; i++)
			{
				UnityEngine.Vector4 vector = tangents[i];
				UnityEngine.Vector3 vector2 = new UnityEngine.Vector3(vector.x, vector.y, vector.z);
				vector2 = matrix4X.MultiplyVector(vector2).normalized;
				combinedTangents[i + offset] = new UnityEngine.Vector4(vector2.x, vector2.y, vector2.z, vector.w);
			}
		}

		private struct MeshVertexCache
		{
			public UnityEngine.Vector3[] positions;

			public UnityEngine.Vector3[] normals;

			public UnityEngine.Vector4[] tangents;

			public UnityEngine.Vector2[] uvs;

			public UnityEngine.Color[] colors;
		}
	}

	/// <summary>
	/// One submesh of one block's source mesh under one material, followed from gathering through
	/// combining to texture writes.
	/// </summary>
	internal sealed class MeshInstance
	{
		public UnityEngine.Mesh SourceMesh;

		public UnityEngine.MeshFilter OwnerFilter;

		/// <summary>
		/// Instance ID of the combined MeshFilter this instance ended up in; it is the key into the
		/// chunk texture sets.
		/// </summary>
		public int InstanceId;

		public UnityEngine.Quaternion Rotation;

		public CombinedChunkMesh ChunkHandle;

		public int SubMeshIndex;

		public UnityEngine.Matrix4x4 WorldMatrix;

		/// <summary>
		/// First of this instance's pixels in the face atlas, set by CombineMeshes.
		/// </summary>
		public int ColorOffset;

		/// <summary>
		/// Anchor-point hash of the owning block, the same key used by the face and source
		/// dictionaries.
		/// </summary>
		public int SourceKey;

		public int VertexOffset;

		/// <summary>
		/// Holds the block's palette index until CombineMeshes replaces it with the material
		/// offset.
		/// </summary>
		public int PaletteIndex;
	}

	internal sealed class PaletteTextures
	{
		/// <summary>
		/// Maps a source shader name to its replacement; only materials whose shader name is a key
		/// get a palette pixel.
		/// </summary>
		private static System.Collections.Generic.Dictionary<string, UnityEngine.Shader> cutoutShadersDict;

		static PaletteTextures()
		{
			System.Collections.Generic.Dictionary<string, UnityEngine.Shader> dictionary = new System.Collections.Generic.Dictionary<string, UnityEngine.Shader>();
			dictionary.Add(StringDecoder.GetString(28966672), PaletteMeshBuilder.cutoutShader);
			dictionary.Add(StringDecoder.GetString(28966725), PaletteMeshBuilder.solidlitShader);
			dictionary.Add(StringDecoder.GetString(28966776), PaletteMeshBuilder.solidShader);
			dictionary.Add(StringDecoder.GetString(28966840), PaletteMeshBuilder.cutoutlitShader);
			PaletteMeshBuilder.PaletteTextures.cutoutShadersDict = dictionary;
		}

		/// <summary>
		/// Point filtering and clamping keep lookups on exact texels. The returned array is blank
		/// and separate from the texture, so callers fill it and upload it with SetPixels32.
		/// </summary>
		public static UnityEngine.Texture2D CreateTexture(int x, int y, out UnityEngine.Color32[] data, bool isPostFX)
		{
			UnityEngine.Texture2D texture = new UnityEngine.Texture2D(x, y, isPostFX ? UnityEngine.TextureFormat.Alpha8 : UnityEngine.TextureFormat.ARGB32, false)
			{
				filterMode = UnityEngine.FilterMode.Point,
				wrapMode = UnityEngine.TextureWrapMode.Clamp
			};
			data = new UnityEngine.Color32[x * y];
			return texture;
		}

		/// <summary>
		/// When the next instance would push the running vertex count to 65000, the current batch
		/// is built and cleared, and the same material index is retried on the empty batch. Source
		/// renderers are disabled once their meshes are gathered, and the last partial batch is
		/// built after the loop.
		/// </summary>
		public static void GatherMeshInstances(UnityEngine.GameObject chunkCombined, System.Collections.Generic.Dictionary<int, PaletteMeshBuilder.MeshSourceData> sceneBlockMeshes, System.Collections.Generic.Dictionary<int, System.Collections.Generic.List<PaletteMeshBuilder.MeshInstance>> chunkFaces, ColorPaletteData chunkPalette, System.Collections.Generic.Dictionary<int, PaletteMeshBuilder.ChunkTextureSet> chunkTextures, bool isPostFX, TargetType targetType)
		{
			System.Collections.Generic.Dictionary<UnityEngine.Material, System.Collections.Generic.List<PaletteMeshBuilder.MeshInstance>> dictionary = new System.Collections.Generic.Dictionary<UnityEngine.Material, System.Collections.Generic.List<PaletteMeshBuilder.MeshInstance>>();
			System.Collections.Generic.List<UnityEngine.Material> list = new System.Collections.Generic.List<UnityEngine.Material>();
			int num = 0;
			foreach (System.Collections.Generic.KeyValuePair<int, PaletteMeshBuilder.MeshSourceData> keyValuePair in sceneBlockMeshes)
			{
				// The position comes from a Byte3 derived from the dictionary key, not from the
				// block's transform.
				Byte3 byte3 = Byte3.KeyGrid(keyValuePair.Key);
				PaletteMeshBuilder.MeshSourceData value = keyValuePair.Value;
				UnityEngine.Vector3 vector = MuzzleLocator.ToWorldPoint(byte3, targetType);
				UnityEngine.Quaternion quaternion = value.rotation;
				UnityEngine.Vector3 sourceScale = value.scale;
				for (int i = 0; i < value.meshFilters.Length; i++)
				{
					UnityEngine.MeshFilter meshFilter = value.meshFilters[i];
					UnityEngine.MeshRenderer component = meshFilter.GetComponent<UnityEngine.MeshRenderer>();
					if (component != null && meshFilter.sharedMesh != null)
					{
						CubeInstance componentInParent = PlayerRootLocator.FindInParents<CubeInstance>(component.transform);
						// Offset of the renderer from its owning CubeInstance, rotated by the
						// block rotation, so child meshes keep their place within the block.
						UnityEngine.Vector3 vector2 = quaternion * (component.transform.position - componentInParent.transform.position);
						UnityEngine.Material[] sharedMaterials = component.sharedMaterials;
						for (int j = 0; j < sharedMaterials.Length; j++)
						{
							PaletteMeshBuilder.MeshInstance cubeMesh = new PaletteMeshBuilder.MeshInstance();
							cubeMesh.WorldMatrix.SetTRS(vector + vector2, quaternion, sourceScale);
							cubeMesh.Rotation = quaternion;
							cubeMesh.SourceMesh = meshFilter.sharedMesh;
							cubeMesh.SourceKey = keyValuePair.Key;
							// A renderer with more materials than submeshes maps the extra
							// materials to its last submesh.
							cubeMesh.SubMeshIndex = System.Math.Min(j, cubeMesh.SourceMesh.subMeshCount - 1);
							cubeMesh.PaletteIndex = value.paletteIndex;
							UnityEngine.Material material = sharedMaterials[j];
							if (num + cubeMesh.SourceMesh.vertexCount < 65000L)
							{
								System.Collections.Generic.List<PaletteMeshBuilder.MeshInstance> list2;
								if (!dictionary.TryGetValue(material, out list2))
								{
									list2 = new System.Collections.Generic.List<PaletteMeshBuilder.MeshInstance>();
									list2.Add(cubeMesh);
									dictionary.Add(material, list2);
									// Materials are listed in first-seen order, and
									// SetShaderColors keeps that order for the renderer's material
									// array.
									list.Add(material);
								}
								else
								{
									list2.Add(cubeMesh);
								}
								num += cubeMesh.SourceMesh.vertexCount;
							}
							else
							{
								PaletteMeshBuilder.PaletteTextures.BuildChunk(chunkFaces, chunkCombined, dictionary, list, chunkPalette, chunkTextures, isPostFX, targetType);
								dictionary.Clear();
								list.Clear();
								num = 0;
								// Decrementing j repeats this material; the instance just built is
								// dropped and recreated for the new batch.
								j--;
							}
						}
						component.enabled = false;
					}
				}
			}
			PaletteMeshBuilder.PaletteTextures.BuildChunk(chunkFaces, chunkCombined, dictionary, list, chunkPalette, chunkTextures, isPostFX, targetType);
		}

		/// <summary>
		/// Fills the 64-pixel palette texture. Each palette entry gets two pixels, diffuse then
		/// specular. Each material with a replacement shader then gets one pixel, holding a colour
		/// property whose alpha comes from a float property. Every material is copied, so the
		/// source materials are not modified.
		/// </summary>
		private static void SetShaderColors(System.Collections.Generic.List<UnityEngine.Material> chunkMaterials, UnityEngine.Color32[] chunkTextureData, ref System.Collections.Generic.Dictionary<UnityEngine.Material, int> materialOffsets, out System.Collections.Generic.List<UnityEngine.Material> cutoutMaterials, ColorPaletteData chunkPalette)
		{
			int num = 0;
			for (byte b = 0; b < chunkPalette.Count(); b++)
			{
				UnityEngine.Color32 diffuse = chunkPalette[b].diffuse;
				chunkTextureData[num++] = diffuse;
				UnityEngine.Color specular = chunkPalette[b].specular;
				chunkTextureData[num++] = specular;
			}
			cutoutMaterials = new System.Collections.Generic.List<UnityEngine.Material>();
			for (int i = 0; i < chunkMaterials.Count; i++)
			{
				UnityEngine.Material material = chunkMaterials[i];
				string name = material.shader.name;
				UnityEngine.Shader shader;
				if (PaletteMeshBuilder.PaletteTextures.cutoutShadersDict.TryGetValue(name, out shader))
				{
					// The offset recorded is the pixel about to be written, which CombineMeshes
					// turns into the b coordinate of the vertex colour.
					materialOffsets.Add(material, num);
					UnityEngine.Material material2 = new UnityEngine.Material(material);
					material2.shader = shader;
					cutoutMaterials.Add(material2);
					UnityEngine.Color color = material.GetColor(StringDecoder.GetString(28966880));
					color.a = material.GetFloat(StringDecoder.GetString(28966908));
					chunkTextureData[num++] = color;
				}
				else
				{
					// A material without a replacement shader still gets a copy, but no palette
					// pixel and no offset.
					UnityEngine.Material item = new UnityEngine.Material(material);
					cutoutMaterials.Add(item);
				}
			}
		}

		private static int ExtractUniqueTileTextures(System.Collections.Generic.Dictionary<UnityEngine.Material, System.Collections.Generic.List<PaletteMeshBuilder.MeshInstance>> cubeMeshesPerMaterial, out UnityEngine.Color32[] pixels, out int tileYSize, out UnityEngine.Texture2D atlas)
		{
			int num = 0;
			foreach (System.Collections.Generic.KeyValuePair<UnityEngine.Material, System.Collections.Generic.List<PaletteMeshBuilder.MeshInstance>> keyValuePair in cubeMeshesPerMaterial)
			{
				num += keyValuePair.Value.Count;
			}
			// Height is enough 224-wide rows for PixelsPerCube texels per instance, rounded up,
			// then increased by its own low two bits: 5 becomes 6, 6 becomes 8, 8 stays 8.
			tileYSize = UnityEngine.Mathf.CeilToInt(num * FaceTextureLayout.PixelsPerCube() / 224f);
			tileYSize += (tileYSize & 3);
			// Passing true makes this atlas Alpha8, so only alpha is kept, which is where
			// PopulateTextures writes the face-contact marks.
			atlas = PaletteMeshBuilder.PaletteTextures.CreateTexture(224, tileYSize, out pixels, true);
			atlas.SetPixels32(pixels);
			atlas.Apply();
			return num;
		}

		/// <summary>
		/// One mask texel per instance in rows of 32, with the same height adjustment; for example,
		/// 100 instances give 4 rows. The mask is Alpha8 on a first build and ARGB32 on a rebuild,
		/// where the red marks matter.
		/// </summary>
		private static int ExtractUniqueTileMasks(out UnityEngine.Color32[] pixels, int mapSize, out UnityEngine.Texture2D chunkBlockMasks, bool isPostFX)
		{
			int num = UnityEngine.Mathf.CeilToInt(mapSize / 32f);
			num += (num & 3);
			chunkBlockMasks = PaletteMeshBuilder.PaletteTextures.CreateTexture(32, num, out pixels, !isPostFX);
			chunkBlockMasks.SetPixels32(pixels);
			chunkBlockMasks.Apply();
			return mapSize;
		}

		/// <summary>
		/// Builds one combined child for a batch. After CombineMeshes has set each instance's
		/// offsets, every instance is stamped with the new MeshFilter and added to its block's face
		/// list. The texture set is created once per filter and keyed by the filter's instance ID.
		/// </summary>
		private static void BuildChunk(System.Collections.Generic.Dictionary<int, System.Collections.Generic.List<PaletteMeshBuilder.MeshInstance>> chunkFaces, UnityEngine.GameObject chunkCombined, System.Collections.Generic.Dictionary<UnityEngine.Material, System.Collections.Generic.List<PaletteMeshBuilder.MeshInstance>> cubeMeshesPerMaterial, System.Collections.Generic.List<UnityEngine.Material> chunkMaterialCandidates, ColorPaletteData chunkPalette, System.Collections.Generic.Dictionary<int, PaletteMeshBuilder.ChunkTextureSet> chunkTextures, bool isPostFX, TargetType targetType)
		{
			System.Collections.Generic.Dictionary<UnityEngine.Material, int> dictionary = new System.Collections.Generic.Dictionary<UnityEngine.Material, int>();
			UnityEngine.GameObject gameObject = new UnityEngine.GameObject(StringDecoder.GetString(28965903));
			gameObject.transform.parent = chunkCombined.transform;
			UnityEngine.Color32[] data;
			int numChunkFaceBlocks;
			UnityEngine.Texture2D texture;
			int num = PaletteMeshBuilder.PaletteTextures.ExtractUniqueTileTextures(cubeMeshesPerMaterial, out data, out numChunkFaceBlocks, out texture);
			UnityEngine.Color32[] data2;
			UnityEngine.Texture2D texture2D;
			PaletteMeshBuilder.PaletteTextures.ExtractUniqueTileMasks(out data2, num, out texture2D, isPostFX);
			UnityEngine.Color32[] chunkTextureData;
			UnityEngine.Texture2D item = PaletteMeshBuilder.PaletteTextures.CreateTexture(64, 1, out chunkTextureData, false);
			System.Collections.Generic.List<UnityEngine.Material> list;
			PaletteMeshBuilder.PaletteTextures.SetShaderColors(chunkMaterialCandidates, chunkTextureData, ref dictionary, out list, chunkPalette);
			item.SetPixels32(chunkTextureData);
			item.Apply();
			for (int i = 0; i < list.Count; i++)
			{
				// The palette texture is bound only where the material has that property; the
				// atlas and the mask are bound on every material.
				if (list[i].HasProperty(StringDecoder.GetString(28965912)))
				{
					list[i].SetTexture(StringDecoder.GetString(28965912), item);
				}
				list[i].SetTexture(StringDecoder.GetString(28965928), texture);
				list[i].SetTexture(StringDecoder.GetString(28965946), texture2D);
			}
			UnityEngine.MeshFilter meshFilter = gameObject.AddComponent<UnityEngine.MeshFilter>();
			UnityEngine.MeshRenderer meshRenderer = gameObject.AddComponent<UnityEngine.MeshRenderer>();
			meshRenderer.shadowCastingMode = UnityEngine.Rendering.ShadowCastingMode.On;
			meshRenderer.receiveShadows = true;
			meshRenderer.gameObject.layer = PhysicsLayers.paletteMesh;
			meshRenderer.sharedMaterials = list.ToArray();
			// Must follow SetShaderColors, which fills the material offsets that CombineMeshes
			// bakes into the vertex colours.
			meshFilter.sharedMesh = PaletteMeshBuilder.CombinedMeshBuilder.CombineMeshes(cubeMeshesPerMaterial, dictionary, numChunkFaceBlocks);
			CombinedChunkMesh faceShaderTextures = new CombinedChunkMesh(num, meshRenderer);
			foreach (System.Collections.Generic.List<PaletteMeshBuilder.MeshInstance> list2 in cubeMeshesPerMaterial.Values)
			{
				for (int j = 0; j < list2.Count; j++)
				{
					int instanceID = meshFilter.GetInstanceID();
					PaletteMeshBuilder.MeshInstance cubeMesh = list2[j];
					cubeMesh.OwnerFilter = meshFilter;
					cubeMesh.InstanceId = instanceID;
					cubeMesh.ChunkHandle = faceShaderTextures;
					// Throws if CreateChunkData never added this block's key.
					chunkFaces[list2[j].SourceKey].Add(cubeMesh);
					if (!chunkTextures.ContainsKey(instanceID))
					{
						PaletteMeshBuilder.ChunkTextureSet chunkTextures2 = new PaletteMeshBuilder.ChunkTextureSet();
						chunkTextures2.paletteTexture = item;
						chunkTextures2.instanceTexture = texture2D;
						chunkTextures2.indexTexture = texture;
						chunkTextures2.paletteColors = data;
						chunkTextures2.instanceColors = data2;
						chunkTextures2.materials = chunkTextureData;
						chunkTextures.Add(instanceID, chunkTextures2);
					}
				}
			}
		}
	}

	/// <summary>
	/// Pairs each texture with the pixel array that PopulateTextures edits and re-uploads:
	/// paletteColors backs indexTexture (the face atlas), instanceColors backs instanceTexture (the
	/// mask), and materials backs paletteTexture.
	/// </summary>
	internal struct ChunkTextureSet
	{
		public UnityEngine.Color32[] paletteColors;

		public UnityEngine.Color32[] instanceColors;

		public UnityEngine.Color32[] materials;

		public UnityEngine.Texture2D paletteTexture;

		public UnityEngine.Texture2D indexTexture;

		public UnityEngine.Texture2D instanceTexture;
	}

	/// <summary>
	/// Per-block capture made by CreateChunkData and read by GatherMeshInstances.
	/// </summary>
	internal struct MeshSourceData
	{
		public UnityEngine.Quaternion rotation;

		public UnityEngine.Vector3 scale;

		public byte paletteIndex;

		public UnityEngine.MeshFilter[] meshFilters;
	}
}
