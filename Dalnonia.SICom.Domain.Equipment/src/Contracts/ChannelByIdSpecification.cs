/*
 * Builds a predicate expression that matches a Channel only when its Id equals the id passed to
 * the constructor, for use wherever a Specification<Channel> is accepted.
 */
using System;
using System.Linq.Expressions;
using Dalnonia.SICom.Domain.Core.Specification;
using Dalnonia.SICom.Domain.Equipment.Entities;

namespace Dalnonia.SICom.Domain.Equipment.Contracts
{
    /// <summary>
    /// Filter that selects the Channel with the given Id.
    /// </summary>
    public class ChannelByIdSpecification : Specification<Channel>
    {
        private int _ChannelId;

        #region CONSTRUCTOR

        public ChannelByIdSpecification(int id)
        {
            _ChannelId = id;
        }

        #endregion

        #region PUBLIC METHODS

        public override Expression<Func<Channel, bool>> SatisfiedBy()
        {
            // An instance built with 5 matches only a Channel whose Id is 5.
            return channel => channel.Id == _ChannelId;
        }

        #endregion
    }
}
