/*
 * Plain data types for Translation Memory eXchange (TMX) documents: enums for segment granularity,
 * original data formats and inline property types, plus small structs describing a data type with
 * its encoding and language, and a user-defined encoding with its character maps. Member names are
 * lowercase, so ToString gives lowercase text.
 */
using System;
using System.Collections.Generic;
using System.Globalization;
using System.Text;

namespace Alrivel.Grasshopper
{
    public enum TmxSegmentType
    {
        block,
        paragraph,
        sentence,
        phrase,
    }

    public enum TmxDataType
    {
        unknown,
        alptext,
        cdf,
        cmx,
        cpp,
        hptag,
        html,
        interleaf,
        ipf,
        java,
        javascript,
        lisp,
        mif,
        opentag,
        pascal,
        plaintext,
        pm,
        rtf,
        sgml,
        stff,
        stfi,
        transit,
        vbscript,
        winres,
        xml,
        xptag,
    }

    public enum TmxPropertyType
    {
        bold,
        color,
        dulined,
        font,
        italic,
        link,
        scap,
        ulined,
        index,
        date,
        time,
        fnote,
        enote,
        alt,
        image,
        pb,
        lb,
        cb,
        inset
    }

    public struct TmxDataTypeValue
    {
        public Encoding OriginalEncoding;
        public CultureInfo Lang;
        public TmxDataType Value;
    }

    /// <summary>
    /// One map element of a user defined encoding (ude). Nothing reads its unicode, code, ent or
    /// subst attributes yet.
    /// </summary>
    public struct TmxMap
    {
    }

    public struct TmxUserDefinedEncoding
    {
        public String Name;
        /// <summary>
        /// Null in a default instance until a list is assigned.
        /// </summary>
        public List<TmxMap> Maps;
    }
}
