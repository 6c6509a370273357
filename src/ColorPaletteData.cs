/*
 * Holds a list of palette colors, built either by copying another palette or by parsing bytes, and
 * writes them back with GetBytes in the same layout that the byte constructor reads. That layout
 * is a 32-bit count followed by ten bytes per color: diffuse, specular and overlay RGB, then a
 * premium flag. Alpha is not stored, and parsing always sets it to 255.
 */
using UnityEngine;
using System;
using System.Collections.Generic;
using System.IO;

public sealed class ColorPaletteData
{
	List<PaletteColor> colorValues    = null;

	//================================================================================================================

	public ColorPaletteData(ColorPaletteData paletteData)
	{
		// Pre-sizes the list to the source count, then adds the entries through the indexer in
		// source order.
		colorValues = new List<PaletteColor>( paletteData.Count() );

		for (int i = 0; i < paletteData.Count(); ++i)
		{
			colorValues.Add( paletteData[i] );
		}
	}

	public ColorPaletteData(byte[] data)
	{
		MemoryStream stream = new MemoryStream(data);
		using (BinaryReader reader = new BinaryReader(stream))
		{
			// The count comes first and must match what GetBytes writes; a negative count makes
			// the List constructor throw, and data that ends early makes ReadByte throw
			// EndOfStreamException.
			Int32 count = reader.ReadInt32();
			colorValues = new List<PaletteColor>( count );
			for (int i = 0; i < count; ++i)
			{
				byte diffuseR = reader.ReadByte();
				byte diffuseG = reader.ReadByte();
				byte diffuseB = reader.ReadByte();

				byte specR = reader.ReadByte();
				byte specG = reader.ReadByte();
				byte specB = reader.ReadByte();

				byte overlayR = reader.ReadByte();
				byte overlayG = reader.ReadByte();
				byte overlayB = reader.ReadByte();

				// ReadBoolean consumes one byte, matching the single byte that writer.Write(bool)
				// emits.
				bool isPremium = reader.ReadBoolean();

				colorValues.Add( new PaletteColor( new Color32( diffuseR, diffuseG, diffuseB, 255 ),
				                                               new Color32( specR, specG, specB, 255 ),
				                                               new Color32( overlayR, overlayG, overlayB, 255 ),
				                                               isPremium ) );
			}
		}
	}

	public PaletteColor this [int index]
    {
        get{ return colorValues[index]; }
    }

    public Int32 Count()
    {
        return colorValues.Count;
    }
    //================================================================================================================

    public byte[] GetBytes()
    {
		using (MemoryStream stream = new MemoryStream()) {
			using (BinaryWriter writer = new BinaryWriter(stream)) {
				// For example, two colors give 4 + 2 × 10 = 24 bytes.
				writer.Write( colorValues.Count );
				for (int i = 0; i < colorValues.Count; ++i)
				{
					writer.Write( colorValues[i].diffuse.r );
					writer.Write( colorValues[i].diffuse.g );
					writer.Write( colorValues[i].diffuse.b );

					writer.Write( colorValues[i].specular.r );
					writer.Write( colorValues[i].specular.g );
					writer.Write( colorValues[i].specular.b );

					writer.Write( colorValues[i].overlayColor.r );
					writer.Write( colorValues[i].overlayColor.g );
					writer.Write( colorValues[i].overlayColor.b );

					writer.Write( colorValues[i].isPremium );
				}
			}

			// ToArray still works after the writer has closed the stream, and disposing the writer
			// has flushed every write.
			return stream.ToArray();
		}
    }
}
