/*
 * Tints a GameObject's renderers and particle systems red or blue. SetHighlight gathers mesh and
 * skinned renderers and particle systems under the target, and ApplyMaterials swaps each material
 * whose shader name is in ShaderSettings for a tinted copy. Copies are cached per colour and
 * mapped back to their source, so switching colours reuses earlier copies instead of making new
 * ones. TypeChecks, a separate static class, compares a type's generic definition with a stored
 * Type.
 */
using System;
using System.Collections.Generic;
using UnityEngine;

internal sealed class SelectionHighlighter
{
	private static readonly Color BlueTint;

	private static readonly Color RedTint;

	private static readonly Color BlueOutline;

	private static readonly Color RedOutline;

	private static readonly Color BlueDestructOutline;

	private static readonly Color RedDestructOutline;

	private static readonly Color BlueRimlight;

	private static readonly Color RedRimlight;

	private static readonly Color BlueDestructEmissive;

	private static readonly Color RedDestructEmissive;

	private static readonly Color BlueEmissive;

	private static readonly Color RedEmissive;

	private static readonly Color RedParticle;

	private static readonly Color BlueParticle;

	/// <summary>
	/// Keyed by exact shader name; each entry names the colour property to set and its blue and red
	/// values. Materials whose shader is not listed are left untouched.
	/// </summary>
	private static readonly Dictionary<string, HighlightTint> ShaderSettings;

	/// <summary>
	/// Source material to its blue copy.
	/// </summary>
	private Dictionary<Material, Material> _normalMaterials = new Dictionary<Material, Material>();

	/// <summary>
	/// Source material to its red copy.
	/// </summary>
	private Dictionary<Material, Material> _redMaterials = new Dictionary<Material, Material>();

	/// <summary>
	/// Copy to the material it was made from, for both colours, so a renderer already showing a
	/// copy can be traced back to its source.
	/// </summary>
	private Dictionary<Material, Material> _sources = new Dictionary<Material, Material>();

	public SelectionHighlighter()
	{
	}

	static SelectionHighlighter()
	{
		SelectionHighlighter.BlueTint = new Color(0f, 0.431f, 1f);
		SelectionHighlighter.RedTint = new Color(0.612f, 0f, 0.035f);
		SelectionHighlighter.BlueOutline = new Color(0f, 0.431f, 1f, 0.274f);
		SelectionHighlighter.RedOutline = new Color(1f, 0f, 0f, 0.274f);
		SelectionHighlighter.BlueDestructOutline = new Color(0f, 0.376f, 1f, 0.49f);
		SelectionHighlighter.RedDestructOutline = new Color(0.506f, 0f, 0f, 0.435f);
		SelectionHighlighter.BlueRimlight = new Color(0.45f, 0.75f, 0.905f, 1f);
		SelectionHighlighter.RedRimlight = new Color(0.875f, 0.27f, 0.27f, 1f);
		SelectionHighlighter.BlueDestructEmissive = new Color(0f, 0.39f, 1f, 1f);
		SelectionHighlighter.RedDestructEmissive = new Color(0.86f, 0.057f, 0.057f, 1f);
		SelectionHighlighter.BlueEmissive = new Color(0f, 0.38f, 0.99f, 1f);
		SelectionHighlighter.RedEmissive = new Color(1f, 0f, 0f, 1f);
		SelectionHighlighter.RedParticle = new Color(1f, 0.01f, 0.05f);
		SelectionHighlighter.BlueParticle = new Color(0f, 0.431f, 1f);
		Dictionary<string, HighlightTint> dictionary = new Dictionary<string, HighlightTint>();
		dictionary.Add("FX/Handheld Blow Torch", new HighlightTint("_TintColor", SelectionHighlighter.BlueTint, SelectionHighlighter.RedTint, true));
		dictionary.Add("FX/Handheld Blow Torch Flame", new HighlightTint("_TintColor", SelectionHighlighter.BlueTint, SelectionHighlighter.RedTint, true));
		dictionary.Add("FX/Handheld Blow Torch Blueflame", new HighlightTint("_TintColor", SelectionHighlighter.BlueTint, SelectionHighlighter.RedTint, true));
		dictionary.Add("Hologram Emissive", new HighlightTint("_TintColor", SelectionHighlighter.BlueEmissive, SelectionHighlighter.RedEmissive, true));
		dictionary.Add("Rimlight Highlight", new HighlightTint("_Color", SelectionHighlighter.BlueRimlight, SelectionHighlighter.RedRimlight));
		dictionary.Add("Hologram Outline", new HighlightTint("_Color", SelectionHighlighter.BlueOutline, SelectionHighlighter.RedOutline));
		dictionary.Add("Hologram Build Outline", new HighlightTint("_Color", SelectionHighlighter.BlueOutline, SelectionHighlighter.RedOutline));
		dictionary.Add("Hologram Destruct Outline", new HighlightTint("_Color", SelectionHighlighter.BlueDestructOutline, SelectionHighlighter.RedDestructOutline));
		dictionary.Add("Hologram Destruct BE", new HighlightTint("_Color", SelectionHighlighter.BlueDestructEmissive, SelectionHighlighter.RedDestructEmissive));
		dictionary.Add("FX/Pulsing Selection", new HighlightTint("_TintColor", SelectionHighlighter.BlueEmissive, SelectionHighlighter.RedEmissive));
		dictionary.Add("Hologram Outline Highlight", new HighlightTint("_Color", SelectionHighlighter.BlueTint, SelectionHighlighter.RedTint));
		SelectionHighlighter.ShaderSettings = dictionary;
	}

	public void SetHighlight(bool useRed, GameObject target)
	{
		// Passing true includes inactive children, so hidden parts are tinted as well.
		Renderer[] componentsInChildren = target.GetComponentsInChildren<MeshRenderer>(true);
		SkinnedMeshRenderer[] componentsInChildren2 = target.GetComponentsInChildren<SkinnedMeshRenderer>(true);
		this.ApplyMaterials(useRed, componentsInChildren);
		this.ApplyMaterials(useRed, componentsInChildren2);
		ParticleSystem[] componentsInChildren3 = target.GetComponentsInChildren<ParticleSystem>(true);
		for (int i = 0; i < componentsInChildren3.Length; i++)
		{
			// Particle systems carrying this tag keep their start colour.
			if (!componentsInChildren3[i].CompareTag(StringDecoder.GetString(28965218)))
			{
				ParticleSystem particleSystem = componentsInChildren3[i];
				Color startColor;
				if (useRed)
				{
					startColor = SelectionHighlighter.RedParticle;
				}
				else
				{
					startColor = SelectionHighlighter.BlueParticle;
				}
				// Particles are coloured directly with no caching, overwriting the previous start
				// colour.
				particleSystem.startColor = startColor;
			}
		}
	}

	private void ApplyMaterials(bool useRed, Renderer[] renderers)
	{
		for (int i = 0; i < renderers.Length; i++)
		{
			// Unity's == also treats destroyed renderers as null, so they are skipped.
			if (!(renderers[i] == null))
			{
				// sharedMaterials returns a copy of the array, so the edited array is assigned
				// back at the end of each renderer.
				Material[] sharedMaterials = renderers[i].sharedMaterials;
				for (int j = 0; j < sharedMaterials.Length; j++)
				{
					Material material = sharedMaterials[j];
					Material source;
					// A copy on the renderer is looked up by the material it was made from.
					if (!(material == null) && this._sources.TryGetValue(material, out source))
					{
						material = source;
					}
					if (!(material == null))
					{
						if (!(material.shader == null))
						{
							Dictionary<Material, Material> dictionary;
							if (useRed)
							{
								dictionary = this._redMaterials;
							}
							else
							{
								dictionary = this._normalMaterials;
							}
							Material material2;
							// Example: source M tinted red makes copy R, stored as red[M]=R and
							// sources[R]=M; a later blue call on that renderer maps R back to M
							// and makes B; a red call after that reuses R.
							if (!dictionary.TryGetValue(material, out material2))
							{
								string name = material.shader.name;
								HighlightTint settings;
								if (SelectionHighlighter.ShaderSettings.TryGetValue(name, out settings))
								{
									// The copy is built from the source material, so its other
									// settings carry over; only the chosen property and, when
									// setsEmission holds, _EmissionColor change.
									Material material3 = new Material(material);
									Color color;
									if (useRed)
									{
										color = settings.red;
									}
									else
									{
										color = settings.blue;
									}
									material3.SetColor(settings.propertyName, color);
									if (settings.setsEmission)
									{
										material3.SetColor("_EmissionColor", settings.emission);
									}
									sharedMaterials[j] = material3;
									dictionary.Add(material, material3);
									this._sources.Add(material3, material);
								}
							}
							else
							{
								sharedMaterials[j] = material2;
							}
						}
					}
				}
				renderers[i].sharedMaterials = sharedMaterials;
			}
		}
	}
}
internal static class TypeChecks
{
	public static readonly Type UnityObjectType;

	public static readonly Type EventHandler;

	public static readonly Type IEventInterface;

	public static readonly Type ServerEvent;

	/// <summary>
	/// True only for a generic type whose generic definition equals EventHandler; a non-generic
	/// type gives false, while both the open definition itself and any closed form of it match.
	/// </summary>
	public static bool IsMarkedGeneric(Type type)
	{
		if (type.IsGenericType)
		{
			return type.GetGenericTypeDefinition() == TypeChecks.EventHandler;
		}
		return false;
	}
}
