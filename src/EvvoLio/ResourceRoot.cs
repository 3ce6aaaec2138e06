/*
 * Declares the module's virtual-path resources. It reports a fixed version string, points
 * precompiled views at this assembly, asks for no directories to be created, and supplies a single
 * deferred zip-file source named "EvvoLio.resources.zip".
 */
using Elvavex.Cms.VirtualPath;
using Kooboo.CMS.Common.Runtime.Dependency;
using System;
using System.Collections.Generic;
using System.Reflection;

namespace EvvoLio
{
    [Dependency(typeof(IVirtualPathResource), ComponentLifeStyle.Transient, Key = "EvvoLioResourceRoot")]
    public class ResourceRoot : IVirtualPathResource
    {
        public ResourceRoot()
        {
        }
        public string Version
        {
            get { return "0.20"; }
        }

        public Assembly PrecompiledViewsAssembly
        {
            get
            {
                return this.GetType().Assembly;
            }
        }

        public IEnumerable<string> GetDirectoriesToCreate()
        {
            // Returns an empty sequence, so nothing is created.
            yield break;
        }

        public IEnumerable<ResourceSource> GetResourceSources()
        {
            yield return new ResourceSource() { SourceType = ResourceSourceType.ZipFile, Data = "EvvoLio.resources.zip", StreamType = ResourceStreamType.Deferred };
        }
    }
}
